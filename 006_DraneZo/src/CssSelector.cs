/*
 * Holds an optional name token, kept only when its type is 35 or 36, and an optional fallback
 * expression. ToString renders them as the keyword followed by the name and fallback in
 * parentheses. Match resolves the named property for an element and checks the shared visited set
 * before going deeper. It leaves its outcome in the match state that GetMatchState reads
 * afterwards. State 2 always makes Match return null, and state 1 is also set when no value can be
 * found.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class CssSelector : TokenSplitter
{
    private IMeasurement nameNode;
    private ExpressionValue children;
    private veh matchState;
    private CssSelector(IMeasurement token, IMeasurement name, ExpressionValue fallback) : base(58, token)
    {
        // A name token of any other type is dropped, so GetName then returns an empty string.
        if (name != null && name.GetInt16() != 35 && name.GetInt16() != 36)
        {
            name = null;
        }

        nameNode = name;
        SetChildren(fallback);
    }

    internal IMeasurement GetNameNode()
    {
        return nameNode;
    }

    internal string GetName()
    {
        if (nameNode == null)
            return string.Empty;

        string name = nameNode.GetLabel();
        return name;
    }

    internal ExpressionValue GetChildren()
    {
        return children;
    }

    private void SetChildren(ExpressionValue value)
    {
        children = value;
    }

    internal veh GetMatchState()
    {
        return matchState;
    }

    private void SetMatchState(veh value)
    {
        matchState = value;
    }

    public static CssSelector Create(IMeasurement token, IMeasurement name, List<IMeasurement> fallbackTokens)
    {
        ExpressionValue fallback = null;
        // An empty token list becomes a null fallback rather than an empty expression, so ToString
        // and Match treat it as absent.
        if (fallbackTokens.Count > 0)
        {
            fallback = new ExpressionValue(fallbackTokens.ToArray());
        }

        var selector = new CssSelector(token, name, fallback);
        return selector;
    }

    public static CssSelector Create(IMeasurement token, IMeasurement name, ExpressionValue fallback)
    {
        var selector = new CssSelector(token, name, fallback);
        return selector;
    }

    public override string GetKeyword()
    {
        string keyword = StringDecoder2.GetString(1580384037);
        return keyword;
    }

    public override string ToString()
    {
        string text = default;
        // There is nothing to render when both the name and the fallback are missing.
        if (nameNode == null && GetChildren() == null)
            return string.Empty;

        using (var writer = new StringWriter())
        {
            writer.Write(GetKeyword());
            writer.Write('(');
            writer.Write(GetName());
            if (nameNode != null && nameNode.Floor() != null)
            {
                writer.Write(nameNode.Floor().ToString());
            }

            if (GetChildren() != null)
            {
                writer.Write(GetChildren().CSSText);
            }

            writer.Write(')');
            text = writer.GetStringBuilder().ToString();
        }

        return text;
    }

    internal List<IMeasurement> Match(Element6 element, TextBoundary boundary, StyleEngine engine, PropertyHandlerBase handler, string propertyName, HashSet<string> visited)
    {
        // The name refers to the property being resolved itself, so it yields state 1 and no
        // tokens.
        if (propertyName == GetName())
        {
            SetMatchState((veh)1);
            return null;
        }

        // A name already in visited was reached earlier in this resolution chain. State 2 marks
        // it, and Match returns null without trying the fallback.
        if (visited.Contains(GetName()))
        {
            SetMatchState((veh)2);
            return null;
        }

        visited.Add(GetName());
        int propertyIndex = engine.GetPropertyIndex(GetName());
        // The value stored in the element's state for this boundary is used first. When it is
        // missing or is a StyleRule2, the engine computes it instead.
        CssValue3 value = ((IResourceScope)(object)Accessors.GetState(element)).__n4dd7aadc9ca8e796bd337df2(boundary).dunt(propertyIndex).dbcg();
        if (value == null || (object)value is StyleRule2)
        {
            value = engine.ComputeValue(element, boundary, propertyIndex);
        }

        if (value == null && GetChildren() == null)
        {
            SetMatchState((veh)1);
            return null;
        }

        ExpressionValue expression = (object)value as ExpressionValue;
        List<IMeasurement> resolved = null;
        PropertyHandlerBase property;
        // Only an ExpressionValue is resolved into tokens, using the named property's handler and
        // name, and its scope becomes the match state.
        if (expression != null)
        {
            property = engine.GetProperty(propertyIndex);
            resolved = expression.ResolveTokens(property, element, boundary, engine, GetName(), visited);
            SetMatchState(expression.GetScope());
        }

        List<IMeasurement> fallback = null;
        // The fallback is resolved with the caller's handler and property name, not the named one.
        // Of its scopes, only 2 is copied at this point.
        if (GetChildren() != null && GetMatchState() != (veh)2)
        {
            fallback = GetChildren().ResolveTokens(handler, element, boundary, engine, propertyName, visited);
            if ((int)GetChildren().GetScope() == 2)
            {
                SetMatchState(GetChildren().GetScope());
            }
        }

        if (GetMatchState() == (veh)2)
            return null;

        // A main value that resolved with state 0 wins over the fallback.
        if (resolved != null && (int)GetMatchState() == 0)
            return resolved;

        // This is reached whenever the main value failed or was absent; without a fallback
        // there is nothing to return, which counts as a missing value (state 1).
        if (GetChildren() == null)
        {
            SetMatchState((veh)1);
            return null;
        }

        // Otherwise the fallback's tokens and its scope become the result.
        SetMatchState(GetChildren().GetScope());
        return fallback;
    }
}
