/*
 * Accepts a node collection as a hyperlink when its r:id value has a scheme-like name and its
 * w:anchor value holds at least four items.
 */
using System.Text.RegularExpressions;

internal sealed class TextRuleMatcher : ContentFilter
{
    /// <summary>
    /// Needs one or more word characters or hyphens, a colon, then at least one more character:
    /// mailto:x passes, while page1 and :x fail.
    /// </summary>
    private static readonly Regex SchemePattern = new Regex("^[\\w\\-]+:.+$", RegexOptions.Compiled);

    public override string GetName()
    {
        return "Hyperlink";
    }

    public override bool Accept(INamedNodeCollection nodes, CoreDocument document)
    {
        // HasMatchingText is checked first, and both checks must pass.
        return !HasMatchingText(nodes) ? false
                                       : !HasSizedValue(nodes) ? false : true;
    }

    internal static bool HasSizedValue(INamedNodeCollection nodes)
    {
        if (!nodes.Contains("w:anchor"))
        {
            return false;
        }
        // The anchor is rejected when its first check returns true, or when its collection is null
        // or has fewer than four items.
        return nodes["w:anchor"].__n73d699f51704213fd51a78ae() ? false
                                                               : (nodes["w:anchor"].__n11a3872c28fcfe6b207b95d2() == null
                                                                  || nodes["w:anchor"].__n11a3872c28fcfe6b207b95d2().Count() < 4)
                                                                     ? false
                                                                     : true;
    }

    internal static bool HasMatchingText(INamedNodeCollection nodes)
    {
        if (!nodes.Contains("r:id"))
        {
            return false;
        }
        var range = nodes["r:id"].__n2bc0fb4f47299868cbbc5282();
        // A null or empty name fails before the pattern is tried.
        return nodes["r:id"].__n73d699f51704213fd51a78ae() || range == null
                   ? false
                   : !string.IsNullOrEmpty(range.GetName()) ? SchemePattern.IsMatch(range.GetName()) : false;
    }
}
