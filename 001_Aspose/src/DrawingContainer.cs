/// <summary>
/// Chart collection item that, at construction, builds a shape fill format and a container-kind
/// data label over the workbook element, casting that element to ChartTitle for the label. It also
/// keeps a renderer collection and a modify flag. The getters cast the inherited fields zdy, zej
/// and zdx to concrete types, so those fields must hold those types. SetItems ignores any value
/// that is not a TextRenderer, including null. FlushState forwards to the fill format and the data
/// label, and to the item collection when one is present.
/// </summary>
internal sealed class DrawingContainer : CollectionItem
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool modify;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private TextRenderer items = new TextRenderer();

    internal DrawingContainer(ChartElement workbook, ItemCollection6 shape)
        : base(workbook, shape)
    {
        zdy = new FillFormat3(workbook, BrushKind.Shape);
        zej = new DataLabel3((ChartTitle)workbook, this, ElementKind2.Container);
    }

    internal FillFormat3 GetFieldSet()
    {
        return (FillFormat3)zdy;
    }

    internal ggz GetRecordSet()
    {
        return (ggz)zdx;
    }

    public IThemeCollection GetItems()
    {
        return items;
    }

    public void SetItems(IThemeCollection value)
    {
        if (value is TextRenderer v)
        {
            items = v;
        }
    }

    public bool GetFlag()
    {
        return modify;
    }

    public void SetFlag(bool value)
    {
        modify = value;
    }

    internal bool HasItems()
    {
        return items.Count > 0;
    }

    internal DataLabel3 GetGroup()
    {
        return (DataLabel3)zej;
    }

    internal override void FlushState()
    {
        GetFieldSet().bgxs();
        GetGroup().bvly();

        if (items != null)
        {
            items.vdv();
        }
    }
}
