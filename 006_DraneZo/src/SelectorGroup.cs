/// <summary>
/// Reads an index, a list of FontRecord entries and a ResourceEntry6 body from the first three
/// children of an ASN element. It makes one FontRecord for each child of the second element.
/// </summary>
internal sealed class SelectorGroup
{
    internal readonly int index;

    internal readonly System.Collections.Generic.List<FontRecord> selectors;

    internal readonly ResourceEntry6 body;

    internal SelectorGroup(AsnElement context)
    {
        selectors = new System.Collections.Generic.List<FontRecord>();

        index = context[0].ReadIntegerContent();
        for (var i = 0; i < context[1].GetChildCount(); i++)
        {
            var list = new FontRecord(context[1][i]);
            selectors.Add(list);
        }

        body = new ResourceEntry6(context[2]);
    }
}
