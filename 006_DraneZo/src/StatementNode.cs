/*
 * A statement with no operands whose Accept resets the current transform of the graphics context
 * and whose text form is its key followed by a semicolon.
 */
using System.Text;

internal sealed class StatementNode : NumberFormatterBase
{
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581197210);
    }

    public override int GetOperandCount(string text)
    {
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        context.GetCurrent().ResetTransform();
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(StringDecoder2.GetString(1581197210));
        builder.Append(';');
        return builder.ToString();
    }
}
