using Xunit;

// The stand-in holds static state: no test runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FsmTests
{
    [Fact]
    public void OnlyARelationMovesTheState()
    {
        FSM fsm = new FSM(3, 2, 0);
        fsm.SetRelation(0, 1, 2);

        fsm.SetEvent(1);
        Assert.Equal(2, fsm.GetState());

        // State 2 has no relation at all: every event leaves it there.
        fsm.SetEvent(0);
        fsm.SetEvent(1);
        Assert.Equal(2, fsm.GetState());
    }
}
