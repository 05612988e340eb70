/*
 * Holds the line-ending settings of a shape: a context node linked to an optional parent, and an
 * arrow size style bound to that node. It also keeps a revision number that is only stored and
 * returned. CreateDefault builds a parentless instance with preset begin and end values.
 */
using Aspose.Diagram;

/// <summary>
/// Represents properties of a shape line ending.
/// </summary>
internal sealed class ArrowSettings
{
    private ParentContext node;
    private ArrowSizeStyle arrowStyle;
    private int revision;

    public ArrowSettings(ParentContext parent)
    {
        // The node must be created first, because the style constructor on the next line reads it
        // through GetShape.
        node = new ArrowSettingsNode(this, parent);
        arrowStyle = new ArrowSizeStyle(GetShape());
    }

    public ArrowSizeStyle GetArrowStyle()
    {
        return arrowStyle;
    }

    public int GetRevision()
    {
        return revision;
    }

    public void SetRevision(int value)
    {
        revision = value;
    }

    public static ArrowSettings CreateDefault()
    {
        // A null parent gives a free-standing node. Both widths and the begin height are zero,
        // both sizes are Medium, and only the end height is set to 1.
        ArrowSettings settings = new ArrowSettings(null);
        ArrowSizeStyle style = settings.GetArrowStyle();
        style.SetBeginWidth(0);
        style.SetBeginHeight(0);
        style.SetBeginSize(ArrowSizeValue.Medium);
        style.SetEndWidth(0);
        style.SetEndSize(ArrowSizeValue.Medium);
        style.SetEndHeight(1);
        return settings;
    }

    internal bool IsReadOnly()
    {
        return false;
    }

    internal ParentContext GetShape()
    {
        return node;
    }

    internal string GetShapeName()
    {
        return StringTable.GetString2(-231361278);
    }

    internal sealed class ArrowSettingsNode : ParentContext
    {
        private ArrowSettings owner;

        internal ArrowSettingsNode(ArrowSettings settings, ParentContext parent) : base(settings.GetShapeName(), parent)
        {
            this.owner = settings;
        }

        internal ArrowSettingsNode(ArrowSettings settings) : this(settings, null)
        {
        }
    }
}
