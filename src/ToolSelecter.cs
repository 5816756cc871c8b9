using UnityEngine;

/// <summary>
/// The tool the player holds: one at a time, none at first. The tool bar's buttons call the setters,
/// and the OnClick scripts ask the getters through getInstance.
/// </summary>
public class ToolSelecter : MonoBehaviour
{
    private static ToolSelecter instance;

    private bool tijera;
    private bool botiquin;
    private bool mano;
    private bool panio;

    // Set in Awake so that it exists before any Start asks for it.
    void Awake()
    {
        instance = this;
    }

    public static ToolSelecter getInstance()
    {
        return instance;
    }

    private void Select(bool _tijera, bool _botiquin, bool _mano, bool _panio)
    {
        tijera = _tijera;
        botiquin = _botiquin;
        mano = _mano;
        panio = _panio;
    }

    public void setTijera() { Select(true, false, false, false); }
    public void setBotiquin() { Select(false, true, false, false); }
    public void setMano() { Select(false, false, true, false); }
    public void setPanio() { Select(false, false, false, true); }

    public bool getTijera() { return tijera; }
    public bool getBotiquin() { return botiquin; }
    public bool getMano() { return mano; }
    public bool getPanio() { return panio; }
}
