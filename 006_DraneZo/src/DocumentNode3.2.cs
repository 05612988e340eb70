/*
 * Document-level node that registers a single NodeHandler and keeps an ElementList of annotations.
 * Reset replaces the list before the base reset runs. HandleEntry adds one annotation at offset 0
 * for each NodeHandler entry, wrapping the handler's item, before passing the entry to the base
 * handling.
 */
using System.Text;

internal sealed class DocumentNode3 : BaseNode
{
    private ElementList rootNode;

    public DocumentNode3(EncoderOptions options, BaseNode parent) : base(options, parent)
    {
        byte[][] primaryKeywords = new byte[1][];
        primaryKeywords[0] = Encoding.ASCII.GetBytes(StringTable5.Lookup(-844780553));
        PrimaryKeywords = primaryKeywords;
        byte[][] secondaryKeywords = new byte[3][];
        secondaryKeywords[0] = Encoding.ASCII.GetBytes(StringTable5.Lookup(-844778494));
        secondaryKeywords[1] = Encoding.ASCII.GetBytes(StringTable5.Lookup(-844778468));
        secondaryKeywords[2] = Encoding.ASCII.GetBytes(StringTable5.Lookup(-844778441));
        SecondaryKeywords = secondaryKeywords;
        DecoderBase[] attributes = new DecoderBase[1]
        {
            new NodeHandler(options, this)
        };
        RegisterDecoders(attributes);
    }

    public ElementList GetRootNode()
    {
        return rootNode;
    }

    public void SetRootNode(ElementList value)
    {
        rootNode = value;
    }

    public override void Reset()
    {
        // A fresh list is created here, so GetRootNode returns null until Reset or SetRootNode has
        // run.
        rootNode = new ElementList();
        base.Reset();
    }

    protected override void OnLevelChanged(int level)
    {
        base.OnLevelChanged(level);
    }

    public override void HandleEntry(object entry)
    {
        // Entries that are not NodeHandler instances add no annotation and go straight to the base
        // handler.
        NodeHandler handler = entry as NodeHandler;

        if (handler != null)
        {
            Annotation6 annotation = new Annotation6();
            annotation.SetElement(handler.GetItem());
            annotation.SetOffset(0);
            GetRootNode().GetItems().Add(annotation);
        }

        base.HandleEntry(entry);
    }
}
