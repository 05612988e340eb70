/*
 * Supplies the format name that its localized-text base class uses.
 */
using System.Text;

internal sealed class NamedNode2 : LocalizedTextBase
{
    protected override string GetFormatName()
    {
        return StringDecoder2.GetString(1580724495);
    }
}
