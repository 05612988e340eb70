/*
 * Applies one rule to a single entry. For an ElementKindXbt container, it gathers the matching
 * descendants, drops the container's other direct children, and pulls the matches up to be direct
 * children, returning ejau. Without matches it returns ejai. Any other entry returns ejai when its
 * local name is one of ignoredNames and fseb is false for the csr key. Everything else returns
 * ejav.
 */
using System;
using System.Collections.Generic;

internal sealed class XmlTreeCleaner : XmlRuleBase
{
    public override ubq ApplyRules(OpcodeEntry entry)
    {
        XmlTreeCleaner.NameMatcher nameMatcher = new NameMatcher(); nameMatcher.Element = entry;
        var node = nameMatcher.Element as CodeEntry;
        var result = ubq.ejav;
        if (node is ElementKindXbt container)
        {
            List<OpcodeEntry> matches = new List<OpcodeEntry>();
            CollectMatches(container, matches);
            if (matches.Count == 0)
            {
                return ubq.ejai;
            }
            // Iterates a copy of Children because eclo runs on the same container inside the loop.
            // A child is kept only if it is the same object as a match, compared by reference, not
            // by value.
            foreach (var child in System.Linq.Enumerable.ToArray(container.Children))
            {
                if (!System.Linq.Enumerable.Any(matches, new System.Func<OpcodeEntry, bool>(new ChildMatcher { Child = child }.MatchesChild)))
                {
                    container.eclo(child);
                }
            }
            foreach (var match in matches)
            {
                // Each match has eclo called on its own parent and eclp called on the container.
                // This also happens for matches that are already direct children.
                match.ParentElement.eclo(match);
                container.eclp(match);
                result = ubq.ejau;
            }
        }
        else if (node != null && !node.fseb(csr.bcuv(516029779)))
        {
            if (System.Linq.Enumerable.Any(ignoredNames, new System.Func<string, bool>(nameMatcher.MatchesName)))
            {
                return ubq.ejai;
            }
        }

        return result;
    }

    /// <summary>
    /// A child is a match when fseb is true for the csr key or its local name equals another csr
    /// key. The search does not descend into a match, so nested matches inside one are not
    /// collected separately.
    /// </summary>
    private void CollectMatches(CodeEntry parent, System.Collections.Generic.List<OpcodeEntry> matches)
    {
        foreach (CodeEntry child in parent.Children)
        {
            if (child.fseb(csr.bcuv(516029779)) || child.LocalName == csr.bcuv(516007494))
            {
                matches.Add((OpcodeEntry)child);
                continue;
            }

            // recursively look deeper
            CollectMatches(child, matches);
        }
    }

    private sealed class ChildMatcher
    {
        public CodeEntry Child;
        internal bool MatchesChild(OpcodeEntry entry)
        {
            return ReferenceEquals(entry, this.Child);
        }
    }

    private sealed class NameMatcher
    {
        public OpcodeEntry Element;
        internal bool MatchesName(string name)
        {
            return name == this.Element.LocalName;
        }
    }

    private static readonly string[] ignoredNames = {
        csr.bcuv(516208177),
        csr.bcuv(516208144),
        csr.bcuv(516019737),
        csr.bcuv(516208645),
        csr.bcuv(515977992),
        csr.bcuv(515974891),
        csr.bcuv(515973518),
        csr.bcuv(516021581),
        csr.bcuv(516362401)
    };
}
