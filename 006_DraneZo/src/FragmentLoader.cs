/// <summary>
/// Loads a referenced fragment. The reference is resolved against the owner document's base URI and
/// checked by a validator, and its hash names an element in the same document. That element is
/// deep-cloned, given two computed style values for two attribute kinds, and placed into a new
/// closed shadow root. The root's first child is returned if it is an SvgElement. Every failed step
/// yields null.
/// </summary>
internal static class FragmentLoader
{
    public static SvgElement LoadFragment(Element6 element, string reference)
    {
        if (string.IsNullOrEmpty(reference))
        {
            return null;
        }

        string text = reference;
        Element6 clone = null;
        Hyperlink2 link = new Hyperlink2(text, element.OwnerDocument.BaseURI);
        ShadowRoot shadowRoot = new kco(element.OwnerDocument, ShadowMode.Closed, element);
        // Null results come from failed validation, an empty hash, or no element found in the
        // document for the fragment name.
        if (Hyperlink2.UrlValidator.dkyq(DocumentContext.DocumentKeys.gwxe(element.OwnerDocument), link, true))
        {
            if (link.Hash == string.Empty)
            {
                return null;
            }

            // Drops the first character of Hash, so a hash of "#a" looks up "a".
            text = link.Hash.Substring(1);
            Element6 source = element.OwnerDocument.__n6d0159565d384d40d6ffc7fa(text);
            if (source == null)
            {
                return null;
            }

            clone = (Element6)source.gnke(true);
            AttributeKey3 kind = AttributeAccessor.cudx(source).fexz;
            if (kind.Equals(AttributeNames.AttributeNameTable.djea))
            {
                // Only for the first kind is a load-state call made on the clone's children,
                // before any styles are copied.
                Node3.ChildIterator.gnlg(clone).cosz(Node3.LoadState.gnlx, false);
            }

            if (kind.Equals(AttributeNames.AttributeNameTable.djea) || kind.Equals(AttributeNames.AttributeNameTable.djbe))
            {
                ICssStyleDeclaration style = ((IComputedStyleProvider)element.OwnerDocument.Context.Window).__n284e8decb7265d19e9efcd8f(element);
                CssValue v = style.GetPropertyCssValue(StringTable5.Lookup(-844738425));
                // Each property is copied onto the clone as CSS text only when its computed value
                // on the referencing element differs from the registry default.
                if (v != (CssValue)Registry6.Defaults.emyp)
                {
                    clone.fgrc(StringTable5.Lookup(-844738425), v.CSSText);
                }

                CssValue v2 = style.GetPropertyCssValue(StringTable5.Lookup(-844736841));
                if (v2 != (CssValue)Registry6.Defaults.emyp)
                {
                    clone.fgrc(StringTable5.Lookup(-844736841), v2.CSSText);
                }
            }

            shadowRoot.gnkn(clone);
            return shadowRoot.FirstChild as SvgElement;
        }

        return null;
    }
}
