/*
 * Loads an XML subtree into nodes and resolves paths, cloning hidden matches. LoadChildren makes a
 * nested XmlElementNode for each element with element content, and a zqj leaf for each attribute
 * and each text-only or empty child. Resolve looks a path up in the document through cfpw with
 * AcceptAllFilter. When nothing is found, it retries two formatted paths built from the parent's
 * name and cfpn(). Hidden candidates are then cloned by CloneAndAttach, with the number of clones
 * set by an rqd item and CountMatches.
 */
using System.Collections.Generic;
using System.Xml;

internal class XmlElementNode : ChildNode5
{
    public XmlElementNode(string name)
    {
        cfpo(name);
        __nd06cf91e1459d4ee98f7aaf7(StringTable5.Lookup(-843619518));
    }

    public override ChildNode5 CreateInstance()
    {
        return new XmlElementNode(StringTable5.Lookup(-843619490));
    }

    public virtual void LoadChildren(XmlNode node)
    {
        LoadAttributes(node);
        foreach (XmlNode child in node.ChildNodes)
        {
            // Children in this namespace are skipped along with their whole subtrees.
            if (child.NamespaceURI == StringTable5.Lookup(-844176790))
            {
                continue;
            }

            if (child.HasChildNodes)
            {
                // Only an element whose single child is a text node becomes a value leaf; any
                // other content is loaded recursively as a nested element.
                if (child.ChildNodes.Count != 1 || child.ChildNodes[0].NodeType != XmlNodeType.Text)
                {
                    XmlElementNode element = new XmlElementNode(child.LocalName);
                    cfpr().Add(element);
                    element.cfpq(this);
                    element.LoadChildren(child);
                    continue;
                }
            }
            // Also reached by any child without child nodes, such as a whitespace text node
            // itself.
            zqj value = new zqj(child.LocalName);
            cfpr().Add(value);
            value.cfpq(this);
            value.__n70e50677237bc8b1ae0e163a(child);
        }
    }

    protected void LoadAttributes(XmlNode node)
    {
        if (node.Attributes != null)
        {
            foreach (XmlAttribute attribute in node.Attributes)
            {
                zqj value = new zqj(attribute.Name);
                cfpr().Add(value);
                value.cfpq(this);
                value.gpgu(attribute.Value);
            }
        }
    }

    /// <summary>
    /// Swaps one table string for another and deletes a third; SelectBestMatches and MatchesPath
    /// apply the reverse swap to their queries.
    /// </summary>
    protected static string NormalizeName(string name)
    {
        return name.Replace(StringTable5.Lookup(-844757322), StringTable5.Lookup(-844754872)).Replace(StringTable5.Lookup(-843619473), string.Empty);
    }

    private EntryCollection3 SelectBestMatches(string path, EntryCollection3 candidates)
    {
        int score, index;
        List<int> bestIndexes;
        EntryCollection3 result = new EntryCollection3();
        // If any candidate holds a urm item under urm.fjli(), no candidate is returned at all.
        if (ContainsMarker(candidates))
        {
            return result;
        }
        int bestScore;
        // After the replacements, the first character is dropped and the rest is split on '.' into
        // the parts scored below.
        string[] parts = path.Replace(StringTable5.Lookup(-844754872), StringTable5.Lookup(-844757322)).Replace(StringTable5.Lookup(-844293117), string.Empty).Substring(1).Split('.');
        bestIndexes = new List<int>(candidates.GetItems().Count);
        score = 0;
        bestScore = 0;
        for (index = 0; index < candidates.GetItems().Count; index++)
        {
            ChildNode5 candidate = candidates.GetItems()[index];
            score = 0;
            foreach (string part in parts)
            {
                // The score counts parts found as substrings of the candidate's cfpm(); for
                // example, parts a, b and c against a name containing a and c score 2.
                if (candidate.cfpm().Contains(part))
                {
                    score++;
                }
            }

            // A higher score clears the earlier indexes, and ties keep every index with the top
            // score, so with all scores at 0 every candidate ties.
            if (score > bestScore)
            {
                bestScore = score;
                bestIndexes.Clear();
                bestIndexes.Add(index);
            }
            else if (score == bestScore)
            {
                bestIndexes.Add(index);
            }
        }

        foreach (int bestIndex in bestIndexes)
        {
            // Only NamedRecord2 winners are kept, so the result can be empty even when candidates
            // existed.
            if (candidates.GetItems()[bestIndex] is NamedRecord2)
            {
                result.Add(candidates.GetItems()[bestIndex]);
            }
        }

        return result;
    }

    private bool ContainsMarker(EntryCollection3 candidates)
    {
        for (int index = 0; index < candidates.GetItems().Count; index++)
        {
            if (candidates.GetItems()[index].cfpr().FindByAlias(urm.fjli()) is urm)
            {
                return true;
            }
        }

        return false;
    }

    private bool MatchesPath(string path, string name)
    {
        path = path.Trim('.').Replace(StringTable5.Lookup(-844754872), StringTable5.Lookup(-844757322));
        if (path.StartsWith(StringTable5.Lookup(-843619464)))
        {
            path = path.Substring(4);
        }

        if (path.Equals(name))
        {
            return false;
        }

        string[] pathParts = path.Split('.');
        string[] nameParts = name.Split('.');

        // Path and name must have the same number of dot segments, and each segment pair is
        // compared on the text before a table marker.
        if (pathParts.Length != nameParts.Length)
        {
            return false;
        }

        for (int index = 0; index < pathParts.Length; index++)
        {
            string pathPart = pathParts[index];
            string namePart = nameParts[index];

            if (pathPart.Substring(0, pathPart.IndexOf(StringTable5.Lookup(-844752421))) != namePart.Substring(0, namePart.IndexOf(StringTable5.Lookup(-844752421))))
            {
                return false;
            }
        }

        return true;
    }

    private int CountMatches(ssu document, string path)
    {
        // Counts matches under the document's first item when that item is an fqv, and retries
        // with the cfpn()-based fallback path; finding no matches still gives 1.
        if (document.eydf().cfpr().GetItems().Count > 0 && document.eydf().cfpr().GetItems()[0] is fqv)
        {
            fqv root = (fqv)document.eydf().cfpr().GetItems()[0];

            EntryCollection3 matches = root.cfpw(path, new AcceptAllFilter());
            if (matches.GetCount() == 0)
            {
                string fallbackPath = string.Format(StringTable5.Lookup(-843619571), cfpn());
                matches = root.cfpw(fallbackPath, new AcceptAllFilter());
            }

            if (matches.GetItems().Count != 0)
            {
                return matches.GetItems().Count;
            }

            return 1;
        }

        return 1;
    }

    public virtual EntryCollection3 Resolve(ssu document, string path, bool option)
    {
        EntryCollection3 candidates;
        // An empty path falls back to this node's own cfpl() before normalising.
        string query = NormalizeName(string.IsNullOrEmpty(path) ? cfpl() : path);
        EntryCollection3 results = document.cfpw(query, new AcceptAllFilter());
        // Direct hits are returned unchanged, so the cloning below only runs after the fallback
        // searches.
        if (results == null || results.GetCount() == 0)
        {
            query = string.Format(StringTable5.Lookup(-843619554), NormalizeName(cfpp().cfpl()), cfpn());
            candidates = document.cfpw(string.Format(StringTable5.Lookup(-843619554), NormalizeName(cfpp().cfpl()), cfpn()), new AcceptAllFilter());
            if (candidates == null || candidates.GetCount() == 0)
            {
                query = string.Format(StringTable5.Lookup(-843619571), cfpn());
                candidates = document.cfpw(query, new AcceptAllFilter());
                if (candidates == null || candidates.GetCount() == 0)
                {
                    return null;
                }

                // Narrowing happens only on the last fallback, and only when it found more than
                // one candidate.
                if (candidates.GetCount() > 1)
                {
                    candidates = SelectBestMatches(query, candidates);
                }
            }

            // remaining is shared across all candidates, so clones made for earlier candidates
            // leave fewer for later ones.
            int remaining = CountMatches(document, query);
            results = new EntryCollection3();
            foreach (ChildNode5 candidate in candidates.GetItems())
            {
                // Visible candidates are skipped, so only hidden nodes produce clones.
                if (!candidate.GetVisible())
                {
                    ChildNode5 parent, added, match;
                    rqd range;
                    parent = candidate.cfpp();

                    // These two kinds are cloned once, with no range item involved.
                    if (candidate is DescriptorProvider || candidate is CatalogSource)
                    {
                        CloneAndAttach(candidate, parent, results);
                        continue;
                    }

                    ChildNode5 owner;

                    owner = candidate;
                    // For NamedRecord2, the rqd item is looked up on the parent rather than on the
                    // candidate.
                    if (candidate is NamedRecord2)
                    {
                        owner = parent;
                    }

                    range = owner.cfpr().FindByAlias(StringTable5.Lookup(-844420010)) as rqd;
                    if (range == null)
                    {
                        continue;
                    }

                    if (range.eofu() != -1)
                    {
                        // Passes the larger of eofw() and eofu(); for example, eofw 2 and eofu 5
                        // pass 5.
                        range.eofv(range.eofw() > range.eofu() ? range.eofw() : range.eofu());
                        range.eofx(1);
                    }

                    if (range.eofw() != 1 || range.eofu() != -1)
                    {
                        // Each pass makes one clone and counts remaining down while it exceeds 1;
                        // when eofu() reads -1, the loop stops after one clone. For example,
                        // remaining 3 with eofu 4 makes two clones and leaves remaining at 1.
                        while (remaining > 1 || range.eofu() == -1)
                        {
                            if (remaining > 1)
                            {
                                remaining--;
                            }

                            added = CloneAndAttach(candidate, parent, results);
                            // Each non-NamedRecord2 clone gets eofv(1) on its own rqd item.
                            if (!(candidate is NamedRecord2))
                            {
                                (added.cfpr().FindByAlias(StringTable5.Lookup(-844420010)) as rqd).eofv(1);
                            }

                            if (range.eofu() == -1)
                            {
                                break;
                            }
                        }

                        continue;
                    }

                    // Reached only when eofw() is 1 and eofu() is -1; such a candidate is cloned
                    // once, and only if MatchesPath accepts it.
                    if (!MatchesPath(query, candidate.cfpm()))
                    {
                        continue;
                    }

                    match = CloneAndAttach(candidate, parent, results);
                    if (!(candidate is NamedRecord2))
                    {
                        (match.cfpr().FindByAlias(StringTable5.Lookup(-844420010)) as rqd).eofv(1);
                    }
                }
            }
        }

        return results;
    }

    protected static ChildNode5 CloneAndAttach(ChildNode5 source, ChildNode5 parent, EntryCollection3 results)
    {
        // Takes source.Unwrap() as the new node, links it to parent, adds it to results, marks it
        // visible and inserts it before source, so the hidden original keeps its place.
        ChildNode5 clone = (ChildNode5)source.Unwrap();
        clone.cfpq(parent);
        results.Add(clone);
        clone.SetVisible(true);
        parent.cfpr().InsertBefore(clone, source);
        return clone;
    }

    protected sealed class AcceptAllFilter : iwy.iwz
    {
        public bool Accept(ChildNode5 node)
        {
            // Passes only nodes for which IsContainer() is true.
            return node.IsContainer();
        }
    }
}
