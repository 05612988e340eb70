/*
 * Builds a lookup of named tree nodes from the child elements of an XML parent, all tied to one
 * owning registry. LoadResults reads every child element and requires its id attribute. It picks a
 * node kind by the element's local name, captions the node with the id and indexes it under that
 * id. AddResult adds entries directly, TryGetResult looks them up, and enumeration yields the
 * stored nodes in the dictionary's order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

internal sealed class NamedResultSet : IEnumerable<TreeNode4>, IEnumerable
{
    /// <summary>
    /// Passed to every node this set creates, so all of them share the same registry.
    /// </summary>
    protected readonly ResourceRegistry4 Owner;
    private IDictionary<string, TreeNode4> results = new Dictionary<string, TreeNode4>();

    internal NamedResultSet(ResourceRegistry4 owner)
    {
        Owner = owner;
    }

    internal void LoadResults(XmlElement parent)
    {
        foreach (XmlNode node in parent)
        {
            XmlElement element = node as XmlElement;
            if (element == null)
            {
                continue;
            }

            // The id is checked before the kind, so even an element whose name matches no kind
            // must carry a non-empty id or loading stops with an ArgumentException.
            string id = element.Attributes[StringDecoder2.GetString(1581240765)] != null
                ? element.Attributes[StringDecoder2.GetString(1581240765)].Value
                : null;
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException(string.Format(StringDecoder2.GetString(1581240753), element.Name));
            }

            TreeNode4 result = null;
            string localName = element.LocalName;
            if (localName == StringDecoder2.GetString(1581241963))
            {
                var matrix = MatrixWrapper.FromXml(element, Owner);
                if (matrix == null)
                {
                    throw new ArgumentException(string.Format(StringDecoder2.GetString(1581240753), id));
                }
                // The parsed matrix serves only as a source of six values; the stored node is a
                // fresh MatrixWrapper built from them.
                result = new MatrixWrapper(Owner, matrix.ffsw(), matrix.ffsx(), matrix.ffsy(), matrix.ffsz(), matrix.ffta(), matrix.fftb());
            }
            else if (localName == StringDecoder2.GetString(1580238406))
            {
                result = new PathElement2(element, Owner);
            }
            else if (localName == StringDecoder2.GetString(1580252869)
                || localName == StringDecoder2.GetString(1580252883)
                || localName == StringDecoder2.GetString(1581227131)
                || localName == StringDecoder2.GetString(1580253118)
                || localName == StringDecoder2.GetString(1580238383))
            {
                result = Fraction.FromElement(element, Owner);
            }

            // Elements of any other name leave result null and are skipped; Dictionary.Add throws
            // on an id that is already loaded, here and in AddResult.
            if (result != null)
            {
                result.SetCaption(id);
                results.Add(id, result);
            }
        }
    }

    internal bool TryGetResult(string id, out TreeNode4 result)
    {
        result = null;
        // An empty set answers false with result null without consulting the dictionary.
        if (results.Count == 0)
        {
            return false;
        }
        return results.TryGetValue(id, out result);
    }

    internal void AddResult(string id, TreeNode4 result)
    {
        results.Add(id, result);
    }

    public IEnumerator<TreeNode4> GetEnumerator()
    {
        return results.Values.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
