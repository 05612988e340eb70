/// <summary>
/// Builds one end and three start byte sequences from decoded strings as ASCII, and registers a
/// ByteSequenceHandler and a ViewBehavior as its child matchers. When either child is passed to
/// Accept, its state holder is stored in textNode or imageNode before the base class handles the
/// item; other items go straight to the base. ResetState gives both fields fresh StateHolder2
/// instances before the base reset runs.
/// </summary>
internal sealed class TextBlockVisitor : ParentBase
{
    private StateHolder2 textNode;

    private StateHolder2 imageNode;

    public TextBlockVisitor(BufferState state, ParentBase parent) : base(state, parent)
    {
        this.endSequences = new byte[][]
        {
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470359))
        };
        this.startSequences = new byte[][]
        {
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470371)),
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470287)),
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470296))
        };
        var source = new ByteMatcher[]
        {
            new ByteSequenceHandler(state, this),
            new ViewBehavior(state, this)
        };
        this.SetChildren(source);
    }

    public StateHolder2 GetTextNode()
    {
        return this.textNode;
    }

    public void SetTextNode(StateHolder2 node)
    {
        this.textNode = node;
    }

    public StateHolder2 GetImageNode()
    {
        return this.imageNode;
    }

    public void SetImageNode(StateHolder2 node)
    {
        this.imageNode = node;
    }

    public override void ResetState()
    {
        // New holders replace the old references instead of clearing them, so holders returned
        // earlier by GetTextNode or GetImageNode are left as they were.
        textNode = new StateHolder2();
        imageNode = new StateHolder2();
        base.ResetState();
    }

    protected override void AdvanceIndex(int index)
    {
        base.AdvanceIndex(index);
    }

    public override void Accept(object item)
    {
        var byteHandler = item as ByteSequenceHandler;
        bool flag = byteHandler != null;
        if (flag)
        {
            this.textNode = byteHandler.GetStore();
        }
        else
        {
            var viewBehavior = item as ViewBehavior;
            bool flag2 = viewBehavior != null;
            if (flag2)
            {
                this.imageNode = viewBehavior.GetState();
            }
        }
        base.Accept(item);
    }
}
