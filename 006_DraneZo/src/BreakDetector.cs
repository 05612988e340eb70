/// <summary>
/// Flags pairs of elements matched by a selector query whose levels jump in the wrong way. Each
/// level is read from the tag name with a fixed substring removed and parsed as an integer. Only
/// neighbours in document order are compared, and only when both share the same parent element.
/// Both elements of a flagged pair are returned, each wrapped with this rule's description.
/// </summary>
internal sealed class BreakDetector : ProviderBase3, IHtmlRule
{
    public BreakDetector()
        : base(StringDecoder2.GetString(1580489738), StringDecoder2.GetString(1580489759))
    {
        this.SetTitle(StringDecoder2.GetString(1580489771));
        this.SetTags(new string[] { StringDecoder2.GetString(1580493918), 
                        StringDecoder2.GetString(1580493905), 
                        StringDecoder2.GetString(1580493928), 
                        StringDecoder2.GetString(1580493923), 
                        StringDecoder2.GetString(1580493946), 
                        StringDecoder2.GetString(1580493837) });
    }

    internal override System.Collections.Generic.IList<EncodingSource> GetChildren(Document8 htmlPart)
    {
        var ret = new System.Collections.Generic.List<EncodingSource>();
        Node4[] hs = System.Linq.Enumerable.ToArray(htmlPart.QuerySelectorAll(StringDecoder2.GetString(1580489920)));
        // Stopping at Length - 1 lets each element be paired with the next one; with fewer than
        // two matches the loop never runs and an empty list is returned.
        for (int i = 0; i < hs.Length - 1; i++)
        {
            DomElement h1 = hs[i] as DomElement;
            DomElement h2 = hs[i + 1] as DomElement;
            // Convert.ToInt32 throws if what remains after the replace is not a number.
            var l1 = System.Convert.ToInt32(h1.TagName.Replace(StringDecoder2.GetString(1580565810), string.Empty));
            var l2 = System.Convert.ToInt32(h2.TagName.Replace(StringDecoder2.GetString(1580565810), string.Empty));
            // A pair is flagged unless the second level equals the first or is exactly one deeper.
            // For example, levels 2 then 3 pass, 2 then 4 are flagged, and 3 then 2 are flagged
            // because 3 + 1 is not 2.
            if ((l1 != l2) && (l1 + 1 != l2) && h1.ParentElement.IsSameNode(h2.ParentElement))
            {
                ret.Add(new EncodingSource(this, this.GetDescription(), new ContentWrapper2(h1)));
                ret.Add(new EncodingSource(this, this.GetDescription(), new ContentWrapper2(h2)));
            }
        }

        return ret;
    }
}
