/*
 * Parser node that collects a name and a value into a NamedValue5 writer as its child matchers
 * report back. The constructor sets three ASCII start sequences and three children, one
 * OperatorToken followed by two AsciiTextDecoders, and ResetState relies on that order when it
 * re-enables child zero. Accept reads writer, which this class assigns only in ResetState and
 * SetWriter.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class Evaluator3 : ParentBase, IStackHolder
{
    private NamedValue5 writer;
    private Stack<double> stack;

    public Evaluator3(BufferState buffer, ParentBase parent) : base(buffer, parent) {
        aoid = new byte[0][];
        startSequences = new byte[][]{ Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580694430)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706482)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706464)) };
        List<ByteMatcher> children = new List<ByteMatcher>();
        children.Add(new OperatorToken(this, buffer.GetBytes()));
        children.Add(new AsciiTextDecoder(buffer, this));
        children.Add(new AsciiTextDecoder(buffer, this));
        SetChildren(children.ToArray());
    }

    public NamedValue5 GetWriter() {
        return writer;
    }

    public void SetWriter(NamedValue5 value) {
        writer = value;
    }

    public Stack<double> GetStack() {
        return stack;
    }

    public void SetStack(Stack<double> value) {
        stack = value;
    }

    /// <summary>
    /// Replaces writer and stack with new empty instances, so values gathered before a reset are
    /// not kept by this node.
    /// </summary>
    public override void ResetState() {
        writer = new NamedValue5();
        stack = new Stack<double>();
        OperatorToken token = (OperatorToken)GetChildren()[0];
        token.SetEnabled(true);
        base.ResetState();
    }

    protected override bool TryMatchEnd(int index, out byte[] matched, out int endIndex) {
        // Always reports an end at the current index with an empty match, so the closing part
        // consumes no bytes.
        endIndex = index;
        matched = new byte[0];
        return true;
    }

    protected override void AdvanceIndex(int index) {
        base.AdvanceIndex(index);
    }

    public override void Accept(object item) {
        OperatorToken token = item as OperatorToken;
        if (token != null) {
            writer.SetName(token.GetCurrentText());
        } else {
            AsciiTextDecoder decoder = item as AsciiTextDecoder;
            if (decoder != null) {
                writer.SetValue(decoder.GetDecodedText());
                writer.SetContext(FormatFlags.None);
            }
        }
        base.Accept(item);
    }
}
