/// <summary>
/// Matcher node for a region that opens with one ASCII start sequence and closes with any of three
/// end sequences. It has a single CalcVisitor child. Each CalcVisitor result it accepts goes into
/// the current StateHolder2.
/// </summary>
internal sealed class AsciiMarkupHandler : ParentBase
{
    private StateHolder2 state;

    public AsciiMarkupHandler(BufferState a, ParentBase b, bool c)
        : base(a, b)
    {
        SetOptional(true);

        // Every byte sequence is a StringDecoder2 string encoded as ASCII, so any character
        // outside ASCII would become a '?' byte.
        endSequences = new byte[][]
        {
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470851)),
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470866)),
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470905))
        };

        startSequences = new byte[][]
        {
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580668665))
        };

        // The child shares the buffer state and flag c and takes this handler as its parent.
        this.SetChildren(new ByteMatcher[]
        {
            new CalcVisitor(a, this, c, false)
        });
    }

    public StateHolder2 GetHandler2()
    {
        return state;
    }

    public void SetHandler(StateHolder2 a)
    {
        state = a;
    }

    public override void ResetState()
    {
        // A fresh holder is made before the base reset, so results from an earlier run are not
        // kept. Accept needs state to be set here or by SetHandler first.
        state = new StateHolder2();

        base.ResetState();
    }

    protected override void AdvanceIndex(int a)
    {
        base.AdvanceIndex(a);
    }

    public override void Accept(object a)
    {
        CalcVisitor b = a as CalcVisitor;

        if (b != null)
        {
            // Only CalcVisitor results are recorded, but every object still goes on to the base.
            state.State().Add(b.GetResult());
        }

        base.Accept(a);
    }
}
