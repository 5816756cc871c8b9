/*
 * Table-driven state machine: fsm[state, event] holds the next state, or -1 for an event that
 * state ignores. SetEvent follows the entry for the current state.
 */
using UnityEngine;

public class FSM
{
    private int[,] fsm;
    private int state;

    public FSM(int statesCount, int eventCount, int firstActiveState)
    {
        fsm = new int[statesCount, eventCount];
        for(int i = 0; i < statesCount; i++)
        {
            for(int j = 0; j < eventCount; j++)
            {
                fsm[i, j] = -1;

                // The first active state starts with event 0 looping back to itself, until
                // SetRelation overwrites that entry.
                if(i == firstActiveState)
                {
                    fsm[i, 0] = firstActiveState;
                }
            }
        }
    }

    public void SetRelation(int srcState, int evt, int dstState)
    {
        fsm[srcState, evt] = dstState;
    }

    public int GetState()
    {
        return state;
    }

    public void SetEvent(int evt)
    {
        if(fsm[state, evt] != -1)
        {
            state = fsm[state, evt];
        }
    }
}
