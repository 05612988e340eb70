/// <summary>
/// Exposes a script-visible base-font element whose color, face and size properties are stored
/// through the inherited cqtw and cqty helpers, each under its own CssDefaults.hnt key.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[ScriptName("HTMLBaseFontElement")]
[ComInterfaceType(ComponentPriority.Normal)]
internal sealed class BaseFontTag : ControlBase
{
    [ScriptName("color")]
    public string Color
    {
        get
        {
            // Passes string.Empty as cqtw's second argument.
            return cqtw(CssDefaults.hnt.cfeg, string.Empty);
        }
        set
        {
            this.cqty(CssDefaults.hnt.cfeg, value);
        }
    }

    [ScriptName("face")]
    public string Face
    {
        get
        {
            return cqtw(CssDefaults.hnt.cfeh, string.Empty);
        }
        set
        {
            this.cqty(CssDefaults.hnt.cfeh, value);
        }
    }

    [ScriptName("size")]
    public int Size
    {
        // Size has only a setter, so script can assign a number but cannot read it back.
        set
        {
            this.cqty(CssDefaults.hnt.cfei, value);
        }
    }
}
