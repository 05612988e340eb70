using System;

internal static class FragmentResolver
{
    /// <summary>
    /// Only same-document references are resolved. An empty reference, an empty fragment or an
    /// unmatched selector gives null.
    /// </summary>
    public static SvgElement Resolve(Element6 e, string reference)
    {
        if (String.IsNullOrEmpty(reference))
            return null;
        Element6 target;
        Url Uri = new Url(reference, e.OwnerDocument.BaseURI);
        ShadowRootElement shadowRoot = new AnimationElement3(e.OwnerDocument, ShadowRootMode.Closed, e);
        if (Url.UrlExtensions.AreEquivalent(DomDocument.DocumentAccessors.GetResolver(e.OwnerDocument), Uri, true))
        {
            if (Uri.Hash == "")
                return null;

            // The hash minus its leading character is used as a selector.
            var idTarget = e.OwnerDocument.QuerySelector(Uri.Hash.Substring(1));
            if (idTarget == null)
                return null;

            // A deep clone is made so that the original stays in place. The clone goes under a
            // closed shadow root owned by e.
            target = (Element6)idTarget.CloneNode(true);
            var currentTarget = idTarget;
            var tag = Accessors.GetContextValue(currentTarget).LocalName;
            if (tag.Equals(Config2.ActionKeys.ActionKey193))
                Node4.NodeAccess.GetUserData(target).SetFlag(Node4.NodeMutationEvents.StateChanged, false);
            // For these two tags, the font family and font style computed on e are copied onto the
            // clone, unless they are the default value.
            if (tag.Equals(Config2.ActionKeys.ActionKey193) || tag.Equals(Config2.ActionKeys.ActionKey119))
            {
                var cssStyles = ((BrowserWindow)e.OwnerDocument.Context.Window).Resolve(e);
                var fontFamily = cssStyles.GetPropertyCssValue(StringDecoder2.GetString(1580724628));
                if (fontFamily != (CssValue3)ValueCatalog.Palette.Default)
                    target.SetAttribute(StringDecoder2.GetString(1580724628), fontFamily.CSSText);
                var fontStyle = cssStyles.GetPropertyCssValue(StringDecoder2.GetString(1580725828));
                if (fontStyle != (CssValue3)ValueCatalog.Palette.Default)
                    target.SetAttribute(StringDecoder2.GetString(1580725828), fontStyle.CSSText);
            }
            shadowRoot.AppendChild(target);
            return shadowRoot.FirstChild as SvgElement;
        }
        return null;
    }
}
