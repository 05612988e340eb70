/*
 * Builds an element predicate plus an ordered list of attribute processors through a fluent
 * builder. ForType and MatchAll create a NodeFilterBuilder around a starting filter. WithType
 * wraps the current filter through Or with a further type test, and WithNamespace wraps it through
 * And with a namespace test. The With...Set and WithPart calls append processors to the parts list
 * in call order. Build returns the builder itself, so the chain and the builder are one object and
 * later builder calls still change it.
 */
using System.Collections.Generic;

/// <summary>
/// Filter over elements built from type and namespace conditions with attached attribute processors.
/// </summary>
internal abstract partial class NodeFilterChain
{
    private BoolExpression<Element6> filter;
    private IList<AttributeProcessor> parts;

    /// <summary>
    /// The constructor is private, so only the nested builder can derive. Every chain starts with
    /// an empty, growable parts list.
    /// </summary>
    private NodeFilterChain()
    {
        SetParts(new List<AttributeProcessor>());
    }

    internal IList<AttributeProcessor> GetParts()
    {
        return parts;
    }

    private void SetParts(IList<AttributeProcessor> value)
    {
        parts = value;
    }

    public static INodeFilterBuilder ForType<T>() where T : Element6
    {
        return new NodeFilterBuilder(new TypeFilter<T>());
    }

    public static INodeFilterBuilder MatchAll()
    {
        return new NodeFilterBuilder(new MatchAllFilter());
    }

    /// <summary>
    /// Delegates to Evaluate222 on the composed filter. The outcome depends on the order of the
    /// With calls, since each one wraps the expression built so far.
    /// </summary>
    internal bool Matches(Element6 element)
    {
        return filter.Evaluate222(element);
    }

    /// <summary>
    /// Returns true for every element, null included, and serves as the starting filter of
    /// MatchAll.
    /// </summary>
    private sealed class MatchAllFilter : ElementFilter
    {
        public override bool Matches(Element6 element)
        {
            return true;
        }
    }

    private sealed class NodeFilterBuilder : NodeFilterChain, INodeFilterBuilder
    {
        public NodeFilterBuilder(BoolExpression<Element6> filter)
        {
            this.filter = filter;
        }

        public INodeFilterBuilder WithType<T>() where T : Element6
        {
            filter = filter.Or(new TypeFilter<T>());
            return this;
        }

        public INodeFilterBuilder WithNamespace(string namespaceUri)
        {
            filter = filter.And(new NamespaceFilter(namespaceUri));
            return this;
        }

        public INodeFilterBuilder WithNameSet(params string[] names)
        {
            GetParts().Add(new AttributeCopier(names));
            return this;
        }

        public INodeFilterBuilder WithValueSet(params string[] names)
        {
            GetParts().Add(new RequiredKeysValidator(names));
            return this;
        }

        public INodeFilterBuilder WithRequiredSet(params string[] names)
        {
            GetParts().Add(new RequiredAttributeValidator(names));
            return this;
        }

        public INodeFilterBuilder WithAttributeSet(params string[] names)
        {
            GetParts().Add(new AttributeValueNormalizer(names));
            return this;
        }

        public INodeFilterBuilder WithPart(AttributeProcessor part)
        {
            GetParts().Add(part);
            return this;
        }

        public NodeFilterChain Build()
        {
            return this;
        }
    }

    private sealed class NamespaceFilter : ElementFilter
    {
        private string namespaceUri;

        public NamespaceFilter(string namespaceUri)
        {
            this.namespaceUri = namespaceUri;
        }

        public override bool Matches(Element6 element)
        {
            // Uses plain, case-sensitive string equality. A null namespaceUri matches only
            // elements whose NamespaceURI is null.
            return namespaceUri == element.NamespaceURI;
        }
    }

    private sealed class TypeFilter<T> : ElementFilter
    {
        public override bool Matches(Element6 element)
        {
            // True for T and for any subclass of T, and false for null.
            return element is T;
        }
    }

    internal interface INodeFilterBuilder
    {
        INodeFilterBuilder WithType<T>() where T : Element6;
        INodeFilterBuilder WithNamespace(string namespaceUri);
        INodeFilterBuilder WithNameSet(string[] names);
        INodeFilterBuilder WithValueSet(string[] names);
        INodeFilterBuilder WithRequiredSet(string[] names);
        INodeFilterBuilder WithAttributeSet(string[] names);
        INodeFilterBuilder WithPart(AttributeProcessor part);
        NodeFilterChain Build();
    }
}
