/*
 * Reports meta elements found by a fixed selector. GetChildren returns one EncodingSource for each
 * element whose content is empty, or whose leading number fails to parse or falls within 1 to
 * 72000. Each case uses one of two fixed messages.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class RangeValidationRule : ProviderBase3, IDescriptorProvider
{
    public RangeValidationRule() : base(StringDecoder2.GetString(1580444799), StringDecoder2.GetString(1580444785))
    {
        SetTitle(StringDecoder2.GetString(1580444674));
        SetTags(new string[] { StringDecoder2.GetString(1580670483) });
    }

    internal override IList<EncodingSource> GetChildren(Document8 document)
    {
        List<EncodingSource> results = new List<EncodingSource>();
        NodeList4 nodes = document.QuerySelectorAll(StringDecoder2.GetString(1580444922));
        foreach (MetaElement meta in Enumerable.Select((IEnumerable<Node4>)nodes, node => node as MetaElement))
        {
            if (string.IsNullOrEmpty(meta.Content))
            {
                results.Add(new EncodingSource(this, StringDecoder2.GetString(1580444821), new ContentWrapper2(meta)));
            }
            else
            {
                int delay;
                // Only the text before the first ';' is parsed, so '5;url=x' yields 5, while a
                // non-numeric start fails the parse and is reported.
                bool passes = int.TryParse(meta.Content.Split(';')[0], out delay);
                if (passes)
                {
                    // A delay of 0 or 90000 passes and adds nothing, while a delay of 5 falls
                    // within 1 to 72000 and is reported.
                    passes = delay < 1 || delay > 72000;
                }
                if (!passes)
                {
                    results.Add(new EncodingSource(this, StringDecoder2.GetString(1580444860), new ContentWrapper2(meta)));
                }
            }
        }
        return results;
    }
}
