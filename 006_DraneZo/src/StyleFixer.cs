/*
 * Tree-walk filter that checks the computed styles of selected elements and rewrites their
 * attributes when certain values are zero or equal one decoded keyword. Resolve raises a depth
 * counter on elements carrying a marker attribute, and Resolve2 lowers it for the same elements,
 * so the calls must come in matched pairs. Nothing inside a marked subtree is examined. Three
 * switchable fixes run in order, with leading and trailing on by default and inner off. A later
 * fix's result replaces an earlier one.
 */
using System.Linq;

internal sealed class StyleFixer : NodeRemovalVisitor
{
    /// <summary>
    /// Number of marker elements currently entered; a positive value means the walk is inside one.
    /// </summary>
    private int body_element_depth_;
    private bool leading_fix_enabled_;
    private bool trailing_fix_enabled_;
    private bool inner_fix_enabled_;

    public StyleFixer()
    {
        SetLeadingFixEnabled(true);
        SetTrailingFixEnabled(true);
        SetInnerFixEnabled(false);
    }

    private static string[] bodyElementNames = new[]
    {
        StringDecoder2.GetString(1580584386),
        StringDecoder2.GetString(1580454141),
        StringDecoder2.GetString(1580697464),
        StringDecoder2.GetString(1580455488),
        StringDecoder2.GetString(1580374483),
        StringDecoder2.GetString(1580374497),
        StringDecoder2.GetString(1580453923)
    };

    internal bool IsLeadingFixEnabled()
    {
        return leading_fix_enabled_;
    }

    internal void SetLeadingFixEnabled(bool enabled)
    {
        leading_fix_enabled_ = enabled;
    }

    internal bool IsTrailingFixEnabled()
    {
        return trailing_fix_enabled_;
    }

    internal void SetTrailingFixEnabled(bool enabled)
    {
        trailing_fix_enabled_ = enabled;
    }

    internal bool IsInnerFixEnabled()
    {
        return inner_fix_enabled_;
    }

    internal void SetInnerFixEnabled(bool enabled)
    {
        inner_fix_enabled_ = enabled;
    }

    public override FilterResult Resolve(Node4 node)
    {
        Element6 elem = node as Element6;
        if (elem == null)
        {
            return FilterResult.Accept;
        }

        // The marker element itself is accepted and raises the depth before any style check.
        if (elem.HasAttribute(StringDecoder2.GetString(1580718051)))
        {
            body_element_depth_++;
            return FilterResult.Accept;
        }

        // Nested content, and elements whose local name is not in bodyElementNames, are accepted
        // untouched.
        if (body_element_depth_ > 0 || !bodyElementNames.Contains(node.LocalName))
        {
            return FilterResult.Accept;
        }

        ICssStyleDeclaration style = ((BrowserWindow)elem.OwnerDocument.Context.Window).Resolve(elem);
        CssValue3 primaryStyle = style.GetPropertyCssValue(StringDecoder2.GetString(1580455509));
        CssPrimitiveValue firstSize = style.GetPropertyCssValue(StringDecoder2.GetString(1580379048)) as CssPrimitiveValue;
        CssPrimitiveValue secondSize = style.GetPropertyCssValue(StringDecoder2.GetString(1580377686)) as CssPrimitiveValue;
        CssValue3 leadingValue = style.GetPropertyCssValue(StringDecoder2.GetString(1580379808));
        CssValue3 secondaryStyle = style.GetPropertyCssValue(StringDecoder2.GetString(1580674877));
        CssPrimitiveValue trailingSize = style.GetPropertyCssValue(StringDecoder2.GetString(1580376797)) as CssPrimitiveValue;
        // An element without a parent leaves parentStyle and parentPrimaryStyle null.
        ICssStyleDeclaration parentStyle = elem.ParentElement == null
            ? null
            : ((BrowserWindow)elem.OwnerDocument.Context.Window).Resolve(elem.ParentElement);
        CssValue3 parentPrimaryStyle = parentStyle == null ? null : parentStyle.GetPropertyCssValue(StringDecoder2.GetString(1580455509));

        FilterResult result = FilterResult.Accept;
        if (IsLeadingFixEnabled())
        {
            // && binds tighter than ||, so this holds when the primary style text equals the
            // keyword, the first size is zero or the second size is zero. Sizes that are not
            // primitive values count as non-zero.
            if (primaryStyle.CSSText == StringDecoder2.GetString(1580699529) ||
                (firstSize != null && firstSize.GetFloatValue(1) == 0f || secondSize != null && secondSize.GetFloatValue(1) == 0f))
            {
                // Acts only if the second size is zero or the leading value equals the keyword. It
                // strips every attribute whose name starts with the primary property name and
                // re-adds the primary attribute with the keyword only when the parent's value
                // differs. It then rejects the node.
                if (secondSize != null && secondSize.GetFloatValue(1) == 0f || leadingValue.CSSText == StringDecoder2.GetString(1580699529))
                {
                    foreach (string name in elem.GetAttributeNames())
                    {
                        if (name.StartsWith(StringDecoder2.GetString(1580455509)))
                        {
                            elem.RemoveAttribute(name);
                        }
                    }

                    if (parentPrimaryStyle != null && parentPrimaryStyle.CSSText != StringDecoder2.GetString(1580699529))
                    {
                        elem.SetAttribute(StringDecoder2.GetString(1580455509), StringDecoder2.GetString(1580699529));
                    }

                    result = FilterResult.Reject;
                }
            }
        }

        if (IsTrailingFixEnabled())
        {
            if (secondaryStyle != null && secondaryStyle.CSSText == StringDecoder2.GetString(1580699529) ||
                trailingSize != null && trailingSize.GetFloatValue(1) == 0f)
            {
                foreach (string name in elem.GetAttributeNames())
                {
                    if (name.StartsWith(StringDecoder2.GetString(1580269629)))
                    {
                        elem.RemoveAttribute(name);
                    }
                }

                // The secondary attribute is set to the keyword unless the computed secondary
                // value already equals it.
                if (secondaryStyle == null || secondaryStyle.CSSText != StringDecoder2.GetString(1580699529))
                {
                    elem.SetAttribute(StringDecoder2.GetString(1580674877), StringDecoder2.GetString(1580699529));
                }

                result = FilterResult.Reject;
            }
        }

        // Skip is chosen when both primary and secondary equal the keyword, by computed style or
        // by the element's own attribute. It overrides a Reject from the fixes above.
        if (IsInnerFixEnabled())
        {
            if (primaryStyle.CSSText == StringDecoder2.GetString(1580699529) ||
                elem.HasAttribute(StringDecoder2.GetString(1580455509)) &&
                string.Equals(elem.GetAttribute(StringDecoder2.GetString(1580455509)), StringDecoder2.GetString(1580699529)))
            {
                if (secondaryStyle != null && secondaryStyle.CSSText == StringDecoder2.GetString(1580699529) ||
                    elem.HasAttribute(StringDecoder2.GetString(1580674877)) &&
                    string.Equals(elem.GetAttribute(StringDecoder2.GetString(1580674877)), StringDecoder2.GetString(1580699529)))
                {
                    result = FilterResult.Skip;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Lowers the depth on leaving a marker element, so nodes after it are examined again once the
    /// depth returns to 0.
    /// </summary>
    public override FilterResult Resolve2(Node4 node)
    {
        Element6 elem = node as Element6;
        if (elem != null && elem.HasAttribute(StringDecoder2.GetString(1580718051)))
        {
            body_element_depth_--;
        }

        return FilterResult.Accept;
    }
}
