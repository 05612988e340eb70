/*
 * Base for wrappers around an IList<T>. ToString prints the runtime type name, then each item
 * prefixed by the same separator string, then a closing string.
 */
using System.Collections.Generic;
using System.Text;

internal abstract class ItemListBase<T>(IList<T> list) : TypeNameBase
{
    protected IList<T> items = list;

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(GetType().Name + StringDecoder2.GetString(1580335536));
        foreach (T item in items)
        {
            // A null item contributes only its separator, since concatenating a null string adds
            // nothing.
            string text = item != null ? item.ToString() : null;
            sb.Append(StringDecoder2.GetString(1580706615) + text);
        }

        sb.Append(StringDecoder2.GetString(1580335178));
        return sb.ToString();
    }
}
