/*
 * A node that always reports itself renderable; rendering asks the ITagBinder from frix to mark an
 * empty end at the given position.
 */
using System.Text;

internal sealed class BracketedNode2 : Removable
{
    public override bool CanRender()
    {
        return true;
    }

    public override void Render(IntVector3 position)
    {
        // If frix returns something that is not an ITagBinder, the cast gives null and Render does
        // nothing.
        ITagBinder binder = frix() as ITagBinder;
        binder?.MarkEndEmpty(gbku(), position);
    }

    public override string ToString()
    {
        // The result is a decoded prefix, then the base text, then a closing ']'.
        StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1579533771));
        StringBuilder stringBuilder2 = stringBuilder.Append(base.ToString());
        StringBuilder stringBuilder3 = stringBuilder.Append(']');
        return stringBuilder.ToString();
    }
}
