/*
 * Converts recursively between two tree shapes: NamedReference3 to TextNode2, CompositeExpression
 * to FilterableList and Block to NodeMap, and back again. Both directions throw
 * InvalidOperationException for any other type, including null, because no pattern matches it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class TypeMapper2
{
    public Node2 ConvertExpression(Expression3 expression)
    {
        if (expression is NamedReference3 reference)
        {
            return ConvertString(reference.GetValue());
        }

        if (expression is CompositeExpression composite)
        {
            // Items are converted in order into a new list, so nested lists and blocks are
            // converted at every depth.
            return ConvertList(composite.GetItems().Select(item => ConvertExpression(item)).ToList());
        }

        if (expression is Block block)
        {
            // Keys are converted nodes, so Dictionary.Add throws ArgumentException when two
            // converted keys compare equal.
            Dictionary<Node2, Node2> map = new Dictionary<Node2, Node2>();
            foreach (KeyValuePair<Expression3, Expression3> pair in block.deft())
            {
                map.Add(ConvertExpression(pair.Key), ConvertExpression(pair.Value));
            }
            return ConvertDictionary(map);
        }

        throw new InvalidOperationException();
    }

    public NodeMap ConvertDictionary(Dictionary<Node2, Node2> map)
    {
        return new NodeMap(map);
    }

    public FilterableList ConvertList(List<Node2> items)
    {
        return new FilterableList(items);
    }

    public TextNode2 ConvertString(string text)
    {
        return new TextNode2(text);
    }

    /// <summary>
    /// Static and independent of instance state; it builds new expression objects instead of
    /// reusing the originals.
    /// </summary>
    public static Expression3 ConvertBack(Node2 node)
    {
        if (node is TextNode2 text)
        {
            return new NamedReference3(text.GetText());
        }

        if (node is FilterableList list)
        {
            return new CompositeExpression(list.Select(item => ConvertBack(item)).ToList());
        }

        if (node is NodeMap map)
        {
            // Pairs keep the order of GetPairs and are passed to Block as a list.
            List<KeyValuePair<Expression3, Expression3>> pairs = new List<KeyValuePair<Expression3, Expression3>>();
            foreach (KeyValuePair<Node2, Node2> pair in map.GetPairs())
            {
                pairs.Add(new KeyValuePair<Expression3, Expression3>(ConvertBack(pair.Key), ConvertBack(pair.Value)));
            }
            return new Block(pairs);
        }

        throw new InvalidOperationException();
    }
}
