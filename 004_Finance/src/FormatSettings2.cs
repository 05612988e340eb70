/// <summary>
/// Holds a set of display and formatting properties. Each setter stores its value and records a
/// ChangeFlag in changeTracker, so the tracker accumulates which properties have been assigned
/// since creation. Rotation is stored as an integer count of twentieths in rotationUnits, with -1
/// as the unset marker, and the double-valued Rotation accessors convert to and from that count.
/// </summary>
internal sealed class FormatSettings2
{
    /// <summary>
    /// Flags are only ever added here, never removed. Assigning the same value twice still records
    /// the flag.
    /// </summary>
    internal FlagAccumulator changeTracker = new FlagAccumulator();
    private string title;
    private bool visible;
    private bool enabled;
    private string caption;
    private bool locked;
    private bool hidden;
    private bool shrink;
    /// <summary>
    /// Defaults: General alignment, -1 for colorIndex and rotationUnits, and a ColorStyle
    /// constructed with false for the border.
    /// </summary>
    private AccessLevel horizontalAlign = AccessLevel.General;
    private int colorIndex = -1;
    private ColorStyle border = new ColorStyle(false);
    private int rotationUnits = -1;

    public FormatSettings2()
    {
    }

    internal string Title()
    {
        return this.title;
    }

    internal void SetTitle(string value)
    {
        this.title = value;
        this.changeTracker.AddFlag(ChangeFlag.Title);
    }

    internal bool Visible()
    {
        return this.visible;
    }

    internal void SetVisible(bool value)
    {
        this.visible = value;
        this.changeTracker.AddFlag(ChangeFlag.Title);
    }

    internal bool Enabled()
    {
        return this.enabled;
    }

    internal void SetEnabled(bool value)
    {
        this.enabled = value;
        this.changeTracker.AddFlag(ChangeFlag.Enabled);
    }

    internal AccessLevel HorizontalAlign()
    {
        return this.horizontalAlign;
    }

    internal void SetHorizontalAlign(AccessLevel value)
    {
        this.horizontalAlign = value;
        this.changeTracker.AddFlag(ChangeFlag.HorizontalAlign);
    }

    internal double Rotation()
    {
        // The unset marker comes back as -1, not as -1/20 = -0.05.
        if (this.rotationUnits == -1)
        {
            return -1;
        }
        // Division happens in float: 900 units gives 45.0 and 901 gives 45.05.
        return (((float)this.rotationUnits) / 20);
    }

    internal void SetRotation(double value)
    {
        // The cast truncates toward zero, so 45.07 * 20 = 901.4 is stored as 901. An input of
        // -0.05 gives -1, which reads back as unset.
        this.SetRotationUnits((int)(value * 20));
        this.changeTracker.AddFlag(ChangeFlag.Rotation);
    }

    internal int ColorIndex()
    {
        return this.colorIndex;
    }

    internal void SetColorIndex(int value)
    {
        this.colorIndex = value;
        this.changeTracker.AddFlag(ChangeFlag.ColorIndex);
    }

    internal string Caption()
    {
        return this.caption;
    }

    internal void SetCaption(string value)
    {
        this.caption = value;
        this.changeTracker.AddFlag(ChangeFlag.Caption);
    }

    internal ColorStyle Border()
    {
        return this.border;
    }

    internal void SetBorder(ColorStyle value)
    {
        this.border = value;
        this.changeTracker.AddFlag(ChangeFlag.Border);
    }

    internal bool Locked()
    {
        return this.locked;
    }

    internal void SetLocked(bool value)
    {
        this.locked = value;
        this.changeTracker.AddFlag(ChangeFlag.Locked);
    }

    internal bool Hidden()
    {
        return this.hidden;
    }

    internal void SetHidden(bool value)
    {
        this.hidden = value;
        this.changeTracker.AddFlag(ChangeFlag.Hidden);
    }

    internal bool Shrink()
    {
        return this.shrink;
    }

    internal void SetShrink(bool value)
    {
        this.shrink = value;
        this.changeTracker.AddFlag(ChangeFlag.Shrink);
    }

    internal int RotationUnits()
    {
        return this.rotationUnits;
    }

    internal void SetRotationUnits(int value)
    {
        // Both flags are recorded, so writing raw units also counts as a rotation change.
        this.rotationUnits = value;
        this.changeTracker.AddFlag(ChangeFlag.Rotation);
        this.changeTracker.AddFlag(ChangeFlag.RotationUnits);
    }
}
