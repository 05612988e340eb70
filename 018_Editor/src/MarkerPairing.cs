/*
 * Pairs closing DeclarationItem nodes with opening CssDeclaration nodes in list order using a
 * stack, adds closings for openings left open inside a match, and removes closings that match
 * nothing. The list is changed only after the walk, so enumeration never sees the changes.
 */
using System;
using System.Collections.Generic;

internal static class MarkerPairing
{
    internal static void PairMarkers(LinkedNodeList nodes)
    {
        var openings = new Stack<CssDeclaration>();
        var unmatched = new List<DeclarationItem>();
        var skipped = new List<CssDeclaration>();
        var insertions = new List<KeyValuePair<DeclarationItem, List<string>>>();

        foreach (HtmlNode2 node in nodes)
        {
            var opening = node as CssDeclaration;
            if (opening != null)
            {
                // Important openings are never pushed, so no closing can pair with them.
                if (!opening.IsImportant())
                {
                    openings.Push(opening);
                }

                continue;
            }

            var closing = node as DeclarationItem;
            if (closing == null)
            {
                continue;
            }

            if (openings.Count == 0)
            {
                unmatched.Add(closing);
            }
            else if (openings.Count > 0 && string.Equals(openings.Peek().GetIdentifier(), closing.GetIdentifier(), StringComparison.OrdinalIgnoreCase))
            {
                if (!openings.Peek().IsImportant())
                {
                    openings.Pop();
                }
                else
                {
                    unmatched.Add(closing);
                }
            }
            else
            {
                skipped.Clear();
                var found = false;
                // Pops until an opening with the closing's identifier appears; with openings a, b,
                // c pushed in that order and a closing a, c and b go into skipped and a is found,
                // so names becomes [c, b] and all three leave the stack.
                while (openings.Count > 0)
                {
                    var candidate = openings.Pop();
                    if (candidate.GetIdentifier().Equals(closing.GetIdentifier(), StringComparison.OrdinalIgnoreCase))
                    {
                        found = true;
                        var names = skipped.ConvertAll(declaration => declaration.GetIdentifier());
                        insertions.Add(new KeyValuePair<DeclarationItem, List<string>>(closing, names));
                        break;
                    }

                    skipped.Add(candidate);
                }

                if (!found)
                {
                    // Pushes back in reverse so the stack is restored exactly when no match
                    // exists.
                    for (var index = skipped.Count - 1; index >= 0; index--)
                    {
                        openings.Push(skipped[index]);
                    }

                    unmatched.Add(closing);
                }
            }
        }

        foreach (var insertion in insertions)
        {
            foreach (var name in insertion.Value)
            {
                // Each skipped name gets its own new closing node, added before the matched
                // closing in skipped order.
                var inserted = new DeclarationItem(null, null, name, false);
                nodes.AddBefore(inserted, insertion.Key);
            }
        }

        foreach (var item in unmatched)
        {
            nodes.Remove(item);
        }
    }
}
