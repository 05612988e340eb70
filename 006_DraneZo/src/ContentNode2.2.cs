/// <summary>
/// Parser node that recognizes its section by one ASCII start marker and any of three end markers.
/// It decodes the body with a single ContentDecoder. OnBegin creates a fresh ElementList,
/// discarding content from any earlier pass. OnItem then appends one Annotation6 entry per decoded
/// value before handing the item to the base.
/// </summary>
internal sealed class ContentNode2 : BaseNode
{
    public ContentNode2(EncoderOptions document, BaseNode parent) : base(document, parent)
    {
        startMarkers = new byte[][] { System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844780644)) };
        endMarkers = new byte[][] {
            System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844778131)),
            System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844778120)),
            System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844778220))
       };

        DecoderBase[] op = new DecoderBase[] { new ContentDecoder(document, this) };

        SetDecoders(op);
    }

    private ElementList content;

    public ElementList GetContent()
    {
        return content;
    }

    public void SetContent(ElementList value)
    {
        content = value;
    }

    public override void OnBegin()
    {
        content = new ElementList();
        base.OnBegin();
    }

    protected override void OnLabel(int label)
    {
        base.OnLabel(label);
    }

    public override void OnItem(object obj)
    {
        // Items that are not ContentDecoder results reach the base without adding an entry.
        var op = obj is ContentDecoder ? (ContentDecoder)obj : null;
        if (op != null)
        {
            Annotation6 entry = new Annotation6();
            entry.SetSource(op.GetValue());

            entry.SetKind((NumericValue)0);

            // Relies on OnBegin having run first, or on SetContent having supplied a list;
            // otherwise content is null here.
            GetContent().GetEntries().Add(entry);
        }

        base.OnItem(obj);
    }
}
