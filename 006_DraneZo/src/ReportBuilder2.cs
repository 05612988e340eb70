using System;
using System.Collections.Generic;

/// <summary>
/// Checks each link in its default state and two forced states, reporting contrast failures and
/// states whose styling does not differ from the default.
/// </summary>
internal sealed class ReportBuilder2 : ProviderBase3, TextItem2, IHtmlRule
{
    public ReportBuilder2() : base(StringDecoder2.GetString(1580442807), StringDecoder2.GetString(1580443464))
    {
        SetTitle(StringDecoder2.GetString(1580443473));
        SetTags(new[] { StringDecoder2.GetString(1580565531) });
    }

    internal override IList<EncodingSource> GetChildren(Document8 document)
    {
        var results = new List<EncodingSource>();
        // Every link goes through this one analyzer, built once per document with a threshold of
        // 3.
        var analyzer = new ContrastAnalyzer(document, 3d);
        var window = (BrowserWindow)document.Context.Window;
        foreach (Element6 anchor in document.Anchors)
        {
            Element6 element = anchor;
            // Only anchors whose OwnerChanged flag is set are evaluated; all others produce no
            // result.
            if (!Accessors.HasFlag(element, Node4.NodeMutationEvents.OwnerChanged))
            {
                continue;
            }

            ICssStyleDeclaration style = window.Resolve(element);
            bool defaultCheck = analyzer.IsLowContrast(style, element);
            PageSnapshot defaultSnapshot = TakeSnapshot(style);

            // The cached state is invalidated before each flag change so Resolve recomputes the
            // style instead of returning the previous state's values.
            Accessors.GetState(element).Invalidate();
            Accessors.SetFlag(element, Node4.NodeMutationEvents.StyleChanged);
            style = window.Resolve(element);
            bool firstStateCheck = analyzer.IsLowContrast(style, element);
            PageSnapshot firstStateSnapshot = TakeSnapshot(style);

            Accessors.GetState(element).Invalidate();
            // StyleChanged is cleared first so the second state is resolved on its own and not
            // combined with the first.
            Accessors.ClearFlag(element, Node4.NodeMutationEvents.StyleChanged);
            Accessors.SetFlag(element, Node4.NodeMutationEvents.TypeChanged);
            style = window.Resolve(element);
            bool secondStateCheck = analyzer.IsLowContrast(style, element);
            PageSnapshot secondStateSnapshot = TakeSnapshot(style);
            // Clearing TypeChanged restores the element's flags, so later anchors and later passes
            // see it unchanged.
            Accessors.ClearFlag(element, Node4.NodeMutationEvents.TypeChanged);
            Accessors.GetState(element).Invalidate();

            // A false result from IsLowContrast in any of the three states adds a single result
            // per element, not one per failing state.
            if (!defaultCheck || !firstStateCheck || !secondStateCheck)
            {
                results.Add(new EncodingSource(this, StringDecoder2.GetString(1580443464), new ContentWrapper2(element)));
            }

            // A second result is added when either forced state leaves every captured property
            // equal to the default, which means no visible change in that state.
            if (firstStateSnapshot.Equals(defaultSnapshot) || secondStateSnapshot.Equals(defaultSnapshot))
            {
                results.Add(new EncodingSource(this, StringDecoder2.GetString(1580443528), new ContentWrapper2(element)));
            }
        }

        return results;
    }

    /// <summary>
    /// Only colour and font properties are captured, so a state that changes only other properties
    /// counts as identical to the default.
    /// </summary>
    private static PageSnapshot TakeSnapshot(ICssStyleDeclaration style)
    {
        return new PageSnapshot
        {
            Origin = style.BackgroundColor2,
            Scheme = style.Color2,
            Host = style.Font2,
            Port = style.FontFamily2,
            Path = style.FontSize2,
            Query = style.FontStyle2,
            Fragment = style.FontWeight2,
            Title = style.FontVariant2,
            Body = style.FontStretch2
        };
    }

    private struct PageSnapshot : IEquatable<PageSnapshot>
    {
        public string Origin;
        public string Scheme;
        public string Host;
        public string Port;
        public string Path;
        public string Query;
        public string Fragment;
        public string Title;
        public string Body;

        /// <summary>
        /// Fields are compared with string equality, so two null values are equal and a null never
        /// equals an empty string.
        /// </summary>
        public bool Equals(PageSnapshot other)
        {
            return Origin == other.Origin
                   && Scheme == other.Scheme
                   && Host == other.Host
                   && Port == other.Port
                   && Path == other.Path
                   && Query == other.Query
                   && Fragment == other.Fragment
                   && Title == other.Title
                   && Body == other.Body;
        }

        public override bool Equals(object obj)
        {
            return obj is PageSnapshot other && Equals(other);
        }

        /// <summary>
        /// A null field hashes to 0, which keeps equal snapshots hashing the same; unchecked lets
        /// the multiply wrap around on overflow.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = Origin != null ? Origin.GetHashCode() : 0;
                hash = (hash * 397) ^ (Scheme != null ? Scheme.GetHashCode() : 0);
                hash = (hash * 397) ^ (Host != null ? Host.GetHashCode() : 0);
                hash = (hash * 397) ^ (Port != null ? Port.GetHashCode() : 0);
                hash = (hash * 397) ^ (Path != null ? Path.GetHashCode() : 0);
                hash = (hash * 397) ^ (Query != null ? Query.GetHashCode() : 0);
                hash = (hash * 397) ^ (Fragment != null ? Fragment.GetHashCode() : 0);
                hash = (hash * 397) ^ (Title != null ? Title.GetHashCode() : 0);
                hash = (hash * 397) ^ (Body != null ? Body.GetHashCode() : 0);
                return hash;
            }
        }
    }
}
