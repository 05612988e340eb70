/*
 * Resolves a display name for an element by trying several sources in a fixed order and returning
 * the first one that is non-empty, with its whitespace collapsed, or null if none applies.
 * GetAccessibleName drives the order. GetLabelText, GetTextContent and GetAttributeValue read the
 * candidate sources, NormalizeWhitespace cleans each candidate, and IsButtonLike decides whether
 * the last fallback applies. Nothing is cached or shared between calls, so each call rereads the
 * element and its document.
 */
using System;
using System.Text;

internal static partial class AccessibleNameResolver
{
    /// <summary>
    /// A source ends the search as soon as its raw value is non-empty. A whitespace-only value
    /// therefore still stops the search, and NormalizeWhitespace turns it into null. Later sources
    /// are not tried in that case.
    /// </summary>
    public static string GetAccessibleName(Element6 element)
    {
        // A null element gives null before any lookup is tried.
        bool flag = element == null;
        string result;
        if (flag)
        {
            result = null;
        }
        else
        {
            // The first source tried is the attribute named by this decoded string.
            string text = GetAttributeValue(element, StringDecoder2.GetString(1580490266));
            bool flag2 = !string.IsNullOrEmpty(text);
            if (flag2)
            {
                result = NormalizeWhitespace(text);
            }
            else
            {
                // The second source is whatever GetLabelledByText returns.
                text = GetLabelledByText(element);
                bool flag3 = !string.IsNullOrEmpty(text);
                if (flag3)
                {
                    result = NormalizeWhitespace(text);
                }
                else
                {
                    // The third source is label text found by document scan or ancestor walk.
                    text = GetLabelText(element);
                    bool flag4 = !string.IsNullOrEmpty(text);
                    if (flag4)
                    {
                        result = NormalizeWhitespace(text);
                    }
                    else
                    {
                        // The fourth source is the attribute whose name comes from
                        // Config2.CatalogKeys.AttributeNames.
                        text = GetAttributeValue(element, Config2.CatalogKeys.AttributeNames.GetName());
                        bool flag5 = !string.IsNullOrEmpty(text);
                        if (flag5)
                        {
                            result = NormalizeWhitespace(text);
                        }
                        else
                        {
                            // Only button-like elements reach the final attribute fallback. Every
                            // other element that got this far resolves to null.
                            bool flag6 = IsButtonLike(element);
                            if (flag6)
                            {
                                text = GetAttributeValue(element, StringDecoder2.GetString(1580383738));
                                bool flag7 = !string.IsNullOrEmpty(text);
                                if (flag7)
                                {
                                    result = NormalizeWhitespace(text);
                                }
                                else
                                {
                                    result = null;
                                }
                            }
                            else
                            {
                                result = null;
                            }
                        }
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Tries two strategies in turn. First it scans the owner document for matching tagged elements
    /// whose referencing attribute equals this element's id. Then it walks up the ancestors looking
    /// for an enclosing element of a given tag.
    /// </summary>
    private static string GetLabelText(Element6 element)
    {
        DomDocument ownerDocument = element.OwnerDocument;
        // Without an owner document both strategies are skipped, including the ancestor walk,
        // which does not itself need the document.
        bool flag = ownerDocument == null;
        string result;
        if (flag)
        {
            result = null;
        }
        else
        {
            string id = element.Id;
            // An element with no id skips the document scan and goes straight to the ancestor
            // walk.
            bool flag2 = !string.IsNullOrEmpty(id);
            if (flag2)
            {
                HtmlCollection labels = ownerDocument.GetElementsByTagName(StringDecoder2.GetString(1580460344));
                for (int i = 0; i < labels.Length; i++)
                {
                    Element6 label = labels[i];
                    // The id match is ordinal and case-sensitive. A matching element whose text is
                    // empty does not end the scan, so a later match can still win.
                    bool flag3 = label != null && string.Equals(GetAttributeValue(label, Config2.CatalogKeys.ElementNames.GetName()), id, StringComparison.Ordinal);
                    if (flag3)
                    {
                        string text = GetTextContent(label);
                        bool flag4 = !string.IsNullOrEmpty(text);
                        if (flag4)
                        {
                            return text;
                        }
                    }
                }
            }
            // The walk goes from the nearest parent outward, so the innermost matching ancestor
            // with non-empty text wins. The tag comparison ignores case.
            for (Element6 parent = element.ParentElement; parent != null; parent = parent.ParentElement)
            {
                bool flag5 = !string.Equals(parent.TagName, StringDecoder2.GetString(1580394444), StringComparison.OrdinalIgnoreCase);
                if (!flag5)
                {
                    string text2 = GetTextContent(parent);
                    bool flag6 = !string.IsNullOrEmpty(text2);
                    if (flag6)
                    {
                        return text2;
                    }
                }
            }
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Returns the element's text content already collapsed by NormalizeWhitespace. Callers that
    /// normalize again get the same string back.
    /// </summary>
    private static string GetTextContent(Element6 element)
    {
        Element6 current = element;
        bool flag = current == null;
        string result;
        if (flag)
        {
            result = null;
        }
        else
        {
            Element6 source = element;
            result = NormalizeWhitespace(source.TextContent);
        }
        return result;
    }

    /// <summary>
    /// Collapses each run of whitespace into one space, trims the ends, and maps an empty outcome
    /// to null. Example: "  Save \n\t file " becomes " Save file " after collapsing, then "Save
    /// file" after trimming.
    /// </summary>
    private static string NormalizeWhitespace(string text)
    {
        bool flag = string.IsNullOrEmpty(text);
        if (flag)
        {
            return null;
        }
        StringBuilder sb = new StringBuilder(text.Length);
        bool previousWasWhiteSpace = false;
        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            bool isWhiteSpace = char.IsWhiteSpace(ch);
            if (isWhiteSpace)
            {
                if (!previousWasWhiteSpace)
                {
                    sb.Append(' ');
                }
            }
            else
            {
                sb.Append(ch);
            }
            // The flag carries across iterations, so only the first whitespace character of a run
            // appends a space.
            previousWasWhiteSpace = isWhiteSpace;
        }
        // After collapsing, at most one space remains at each end. A string made only of
        // whitespace ends up empty here and yields null.
        string result = sb.ToString().Trim();
        bool flag2 = result.Length != 0;
        if (flag2)
        {
            return result;
        }
        return null;
    }

    private static string GetAttributeValue(Element6 element, string name)
    {
        bool flag = element == null;
        if (flag)
        {
            return null;
        }
        // Checking HasAttribute first makes an absent attribute return null rather than whatever
        // GetAttribute returns for a missing name.
        bool flag2 = !element.HasAttribute(name);
        if (flag2)
        {
            return null;
        }
        return element.GetAttribute(name);
    }

    /// <summary>
    /// An input counts when its type is empty or matches one of six decoded type names, compared
    /// without regard to case. A TextAreaElement also counts.
    /// </summary>
    private static bool IsButtonLike(Element6 element)
    {
        HtmlInputElement input = element as HtmlInputElement;
        bool flag = input != null;
        if (flag)
        {
            string type = input.Type;
            bool flag2 = string.IsNullOrEmpty(type) || string.Equals(type, StringDecoder2.GetString(1580669769), StringComparison.OrdinalIgnoreCase) || string.Equals(type, StringDecoder2.GetString(1580438456), StringComparison.OrdinalIgnoreCase) || string.Equals(type, StringDecoder2.GetString(1580360806), StringComparison.OrdinalIgnoreCase) || string.Equals(type, StringDecoder2.GetString(1580438103), StringComparison.OrdinalIgnoreCase) || string.Equals(type, StringDecoder2.GetString(1580653276), StringComparison.OrdinalIgnoreCase) || string.Equals(type, StringDecoder2.GetString(1580472800), StringComparison.OrdinalIgnoreCase);
            return flag2;
        }
        // Any non-input element other than a TextAreaElement is not button-like.
        return element is TextAreaElement;
    }
}
