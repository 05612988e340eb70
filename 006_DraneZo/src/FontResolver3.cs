/*
 * Finds a substitute for a requested font family through up to three lookups, in order. It first
 * asks a selected matcher for the exact family, then for the part before the first dash, and
 * finally scans an alias list comparing normalized names. The first lookup that succeeds decides
 * the result. If none does, false is returned.
 */
using System;
using System.Drawing;

internal sealed class FontResolver3
        : FixedKindBase
{
    /// <summary>
    /// Each call yields a new instance rather than a shared one.
    /// </summary>
    internal override ConfigNode ParentNode()
    {
        return new FontResolver3();
    }

    internal override string[] GetChildNames()
    {
        return new string[]{
                TextCollectorDescriptor.GetDisplayName(),
                DefaultProviderFactory.GetDisplayName()
        };
    }

    internal static string GetDefaultName()
    {
        return "Java";
    }
    internal override string __nb54bbfe4de0a2a37b40b0702()
    {
        return GetDefaultName();
    }


    internal bool TryResolveFont(string suggestedFamily,
            System.Drawing.FontStyle suggestedStyle,
            out string substitutedFamily,
            out System.Drawing.FontStyle substitutedStyle)
    {

        // Defaults: no family and an unchanged style. Later TryMatchFont calls overwrite both
        // outputs even when they fail.
        substitutedFamily = null;
        substitutedStyle = suggestedStyle;

        FontMatcher2 matcher =
                SelectFirst(
                        "javax.swing.plaf.basic.BasicLookAndFeel") as FontMatcher2;
        // Without a matcher of this type, none of the lookups runs.
        if (matcher == null)
        {
            return false;
        }
        if (matcher.TryMatchFont(
                suggestedFamily,
                suggestedStyle,
                out substitutedFamily,
                out substitutedStyle))
        {
            return true;
        }
        // Only the first dash counts. "Arial-Bold-Italic" retries as "Arial".
        int dash = suggestedFamily.IndexOf('-');
        if (dash != -1)
        {
            if (matcher.TryMatchFont(
                    suggestedFamily.Substring(0, dash),
                    suggestedStyle,
                    out substitutedFamily,
                    out substitutedStyle))
            {
                return true;
            }
        }

        // Each alias entry maps its secondary name to its primary name. Both sides are normalized
        // before comparing, and the first entry that matches wins. On the alias path only the
        // family is set, so the style keeps whatever the last failed TryMatchFont call wrote.
        ItemCollection24 properties = Query("RI.awt.fontalias");
        string aliasedName = FontRegistry2.NormalizeFamilyName(suggestedFamily);
        foreach (TemplateSource alias in properties.GetItems())
        {
            if (aliasedName.Equals(FontRegistry2.NormalizeFamilyName(alias.LoadSecondary())))
            {
                substitutedFamily = FontRegistry2.NormalizeFamilyName(alias.LoadPrimary());
                return true;
            }
        }
        return false;
    }
}
