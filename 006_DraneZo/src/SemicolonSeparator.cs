/*
 * Serves as a formatter entry that never matches text and that clips to the current path when
 * applied to a graphics context.
 */
using System.Text;

internal sealed class SemicolonSeparator : NumberFormatterBase
{
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581196872);
    }

    public override int Match(string text)
    {
        // Always reports 0, whatever the input.
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        context.GetCurrent().ClipPath();
    }

    public override string ToString()
    {
        // The string form is the key followed by a semicolon.
        var builder = new StringBuilder(StringDecoder2.GetString(1581196872));
        builder.Append(';');

        return builder.ToString();
    }
}
