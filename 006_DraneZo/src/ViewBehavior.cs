/*
 * Configures a ParentBase over a shared buffer with one end byte sequence and three start byte
 * sequences, each made of the ASCII bytes of a decoded string, and with a single AsciiTextWriter2
 * child. Each AsciiTextWriter2 passed to Accept has its text stored in the state holder as a
 * NamedValue5 with default FormatFlags, and base handling then continues.
 */
using System;
using System.Text;

internal sealed class ViewBehavior : ParentBase
{

    private StateHolder2 state;

    public ViewBehavior(BufferState buffer, ParentBase parent) : base(buffer, parent)
    {
        endSequences = new byte[][] { System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470589)) };
        startSequences = new byte[][] {
                        System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470514)),
                        System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470425)),
                        System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470437))
                    };
        ByteMatcher[] children = { new AsciiTextWriter2(buffer, this) };
        SetChildren(children);
    }
    public StateHolder2 GetState()
    {
        return state;
    }

    public void SetState(StateHolder2 value)
    {
        state = value;
    }

    public override void ResetState()
    {
        state = new StateHolder2();
        base.ResetState();
    }

    protected override void AdvanceIndex(int index)
    {
        base.AdvanceIndex(index);
    }

    /// <summary>
    /// The state field is null until ResetState or SetState sets it, so one of them must run before
    /// an AsciiTextWriter2 reaches this method.
    /// </summary>
    public override void Accept(Object item)
    {
        AsciiTextWriter2 writer;
        if (item is AsciiTextWriter2)
        {
            writer = (AsciiTextWriter2)item;
            NamedValue5 value = new NamedValue5();
            value.SetValue(writer.GetText());
            value.SetContext(default(FormatFlags));
            GetState().State().Add(value);
        }
        base.Accept(item);
    }
}
