/// <summary>
/// A collection item that keeps its own parent context and a record collection, plus settable
/// references to a data block, a flag, a color scheme node, a style sheet and a text format. The
/// constructor must build the nested ShapeContext first, because the RecordCollection is created
/// from GetParentContext(), which returns that context; swapping the two steps would give the
/// collection a null parent. ShapeContext passes the item's element name, read from StringTable,
/// and the outer parent to its base, so the context carries the item's name. The other references
/// stay null until set, and IsReady returns false.
/// </summary>
internal sealed class GradientSource : CollectionItem
{
    private ParentContext context;

    private DataBlock2 dataBlock;

    private Aspose.Diagram.BOOL flag;

    private RecordCollection registry;

    private DocumentNode colorScheme;

    private StyleSheet styleSheet;

    private ShapeLayoutInfo textFormat;

    public GradientSource(ParentContext parent)
    {
        this.context = new GradientSource.ShapeContext( this, parent );
        this.registry = new RecordCollection( this.GetParentContext() );
    }

    public DataBlock2 DataBlock()
    {
        return this.dataBlock;
    }

    public void DataBlock(DataBlock2 value)
    {
        this.dataBlock = value;
    }

    public Aspose.Diagram.BOOL Flag()
    {
        return this.flag;
    }

    public void Flag(Aspose.Diagram.BOOL value)
    {
        this.flag = value;
    }

    public RecordCollection Registry()
    {
        return this.registry;
    }

    public DocumentNode ColorScheme()
    {
        return this.colorScheme;
    }

    public void ColorScheme(DocumentNode value)
    {
        this.colorScheme = value;
    }

    public StyleSheet StyleSheet()
    {
        return this.styleSheet;
    }

    public void StyleSheet(StyleSheet value)
    {
        this.styleSheet = value;
    }

    public ShapeLayoutInfo TextFormat()
    {
        return this.textFormat;
    }

    public void TextFormat(ShapeLayoutInfo value)
    {
        this.textFormat = value;
    }

    internal bool IsReady()
    {
        return false;
    }

    internal override ParentContext GetParentContext()
    {
        return this.context;
    }

    internal override string GetElementName()
    {
        return StringTable.GetString2( -231445811 );
    }

    internal sealed class ShapeContext : ParentContext
    {
        private GradientSource owner;

        internal ShapeContext(GradientSource item, ParentContext parent)
            : base( item.GetElementName(), parent )
        {
            this.owner = item;
        }

        internal ShapeContext(GradientSource item)
            : this( item, null )
        {
        }
    }

}
