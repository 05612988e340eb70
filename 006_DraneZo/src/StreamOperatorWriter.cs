/*
 * Writes content by handing the node from fmkc() and cyfb() to the writer, but only when that node
 * implements IStyleRenderer; any other node is skipped silently. ToString wraps the base text
 * between a string-table prefix and a closing ']'.
 */
using System.Linq;
using System.Text;
using DraneZo.Text;
using DraneZo.Operators;

internal sealed class StreamOperatorWriter : ContentOperator
{
    public override void WriteTo(ContentWriter2 a)
    {
        IStyleNode node = fmkc();
        IStyleRenderer availed = node as IStyleRenderer;
        if (availed != null)
        {
            availed.Apply(cyfb(), a);
        }
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(StringTable2.GetString2(2121122068));

        builder.Append(base.ToString());
        builder.Append(']');
        return builder.ToString();
    }
}
