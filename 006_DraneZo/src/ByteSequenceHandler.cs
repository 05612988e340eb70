/*
 * Byte-matching parser node that recognizes content opened by any of three start sequences and
 * closed by one end sequence, each built from an ASCII string, and hands that content to a single
 * AsciiTextDecoder2 child. Each decoded text that reaches Accept is stored as a NamedValue5 in the
 * current StateHolder2.
 */
using System;

internal sealed class ByteSequenceHandler : ParentBase
{
    StateHolder2 store;

    public ByteSequenceHandler(BufferState token, ParentBase writer):base(token, writer)
    {
        endSequences = new byte[][]
        {
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470550)),
        };
        startSequences = new byte[][]
        {
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470309)),
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470320)),
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470492)),
        };

        ByteMatcher[] docOperators = { new AsciiTextDecoder2(token, this) };
        SetChildren(docOperators);
    }

    public StateHolder2 GetStore()
    {
        return store;
    }

    public void SetStore(StateHolder2 value)
    {
        store = value;
    }

    public override void ResetState()
    {
        // A fresh store is created before the base reset, so values from an earlier run are
        // dropped; store is null until this or SetStore runs, and Accept depends on it.
        store = new StateHolder2();
        base.ResetState();
    }

    protected override void AdvanceIndex(Int32 a)
    {
        base.AdvanceIndex(a);
    }

    public override void Accept(object a)
    {
        AsciiTextDecoder2 textOperators = a as AsciiTextDecoder2;

        // Only text decoder results are collected here; every visited object, the decoder
        // included, still goes on to the base Accept.
        if (textOperators != null)
        {
                NamedValue5 moveMessage = new NamedValue5();
                moveMessage.SetValue(textOperators.GetText());
                moveMessage.SetContext(FormatFlags.None);
                GetStore().State().Add(moveMessage);
        }

        base.Accept(a);
    }
}
