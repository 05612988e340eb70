using System.Linq;

/// <summary>
/// Flags page elements that match the configured tags and fail the general label rules, so they can
/// be reported as possible artifacts.
/// </summary>
internal sealed class CandidateProvider : global::ProviderBase3, global::IFrameReader, global::IRule
{
    public CandidateProvider()
        : base("Artwork", "Artifact")
    {
        base.SetTitle("Pagination");
        base.SetTags(global::ElementHelper.fallbackTags);
    }

    internal override global::System.Collections.Generic.IList<global::EncodingSource> GetChildren(global::Document8 document)
    {
        global::System.Collections.Generic.List<global::EncodingSource> result = new global::System.Collections.Generic.List<global::EncodingSource>();
        // The tags are joined with "," into one selector, so every tag from SetTags takes part in
        // a single query.
        global::NodeList4 iterator = document.QuerySelectorAll(string.Join(",", base.GetTags()));
        foreach (global::DomElement page in ((global::System.Collections.Generic.IEnumerable<global::Node4>)iterator).Select(node => node as global::DomElement))
        {
            // A page is reported once if Evaluate returns any finding at all, however many
            // findings there are.
            if (Evaluate(page, base.IsEnabled()).Any())
            {
                result.Add(new global::EncodingSource((global::ProviderBase3)this, GetDescription(), new global::ContentWrapper2(page)));
            }
        }

        return result;
    }

    public global::System.Collections.Generic.IList<global::IFormatOptions> Evaluate(global::DomElement page, bool aggressively)
    {
        global::System.Collections.Generic.List<global::IFormatOptions> result = new global::System.Collections.Generic.List<global::IFormatOptions>();

        // Only elements without a Type attribute are checked; an element with any non-empty Type
        // always yields an empty list.
        if (string.IsNullOrEmpty(page.GetAttribute("Type")))
        {
            global::LabelForValidator pageGeneralRules = new global::LabelForValidator();
            global::System.Collections.Generic.IList<global::IFormatOptions> header = pageGeneralRules.Evaluate(page, aggressively);
            // The findings are taken as a whole: all of them are added, ignorable ones included,
            // once at least one is not ignorable; otherwise none are.
            if (header.Any(item => !item.IsIgnorable()))
            {
                result.AddRange(header);
            }
        }

        return result;
    }       
}
