/// <summary>
/// Defines three types. The first is an action that hands itself to cqmx on Execute and ignores
/// begin and end notifications. The second is a parameter that reads an integer after the first two
/// characters of its text and applies it as an index on the render context. The third is a settings
/// holder of flags, an int array, a coordinate mode and a list of sinks.
/// </summary>
internal sealed class ActionBase : ActionBase3
{
    public override string GetLabel() { return StringTable5.Lookup(-844678789); }
    public override void Execute() { cqmx(this); }
    public override void OnBegin(ChangeArgs args) { }

    public override void OnEnd(ChangeArgs args) { }
}

internal sealed class NumberParameter : ValueBase3
{
    internal int number;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetPrefix() { return StringTable5.Lookup(-844203662); }

    /// <summary>
    /// Only text longer than two characters is read. For example, xx12 stores 12 and sets bmmr,
    /// while shorter text leaves both unchanged. A non-numeric tail makes int.Parse throw, and the
    /// return value is 0 in every case.
    /// </summary>
    public override int ParseArgument(string full)
    {
        if (full.Length > 2)
        {
            number = int.Parse(full.Substring(2));
            bmmr = true;
        }
        return 0;
    }

    public override void ApplyTo(RenderContext2 context)
    {
        // number is 0 here if nothing was parsed or set.
        context.__nb905b5d755922750d24dffae().SetIndex(number);
    }

    /// <summary>
    /// The number appears in the text only when bmmr is set, which SetNumber does not do.
    /// </summary>
    public override string ToString() { return bmmr ? StringTable5.Lookup(-844203662) + number.ToString() + StringTable5.Lookup(-844749501) : StringTable5.Lookup(-844203655); }

    public int GetNumber() { return number; }

    public void SetNumber(int channelLayer) { number = channelLayer; }
}

internal sealed class ShapeSettings2 : CanvasState, IIntArrayHolder, IToggleFlag
{
    /// <summary>
    /// Created once; GetItems returns this same list, so edits by callers change this object's
    /// contents.
    /// </summary>
    private readonly System.Collections.Generic.IList<ResultSinkBase> items = new System.Collections.Generic.List<ResultSinkBase>();
    private int[] values;
    private CoordinateMode mode;
    private bool enabled;
    private bool visible;
    private bool locked;
    private bool selected;
    private bool highlighted;
    private bool dirty;
    private bool active;

    /// <summary>
    /// Starts visible, locked and dirty but not enabled. Selected, highlighted and active stay
    /// false, and values stays null.
    /// </summary>
    public ShapeSettings2()
    {
        SetMode(default(CoordinateMode));
        SetEnabled(false);
        SetVisible(true);
        SetLocked(true);
        SetDirty(true);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int[] GetValues() { return values; }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetValues(int[] value) { values = value; }

    public CoordinateMode GetMode() { return mode; }

    public void SetMode(CoordinateMode value) { mode = value; }

    public bool GetEnabled() { return enabled; }

    public void SetEnabled(bool value) { enabled = value; }

    public bool GetVisible() { return visible; }

    public void SetVisible(bool value) { visible = value; }

    public bool GetLocked() { return locked; }

    public void SetLocked(bool value) { locked = value; }

    public bool GetSelected() { return selected; }

    public void SetSelected(bool value) { selected = value; }

    [System.Runtime.CompilerServices.SpecialName]
    public bool GetHighlighted() { return highlighted; }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetHighlighted(bool value) { highlighted = value; }

    public System.Collections.Generic.IList<ResultSinkBase> GetItems() { return items; }

    internal bool GetDirty() { return dirty; }

    internal void SetDirty(bool value) { dirty = value; }

    [System.Runtime.CompilerServices.SpecialName]
    internal override bool GetActive() { return active; }

    [System.Runtime.CompilerServices.SpecialName]
    internal override void __n769bb10337cfde9d4e977a92(bool value) { active = value; }
}
