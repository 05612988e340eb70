/*
 * Abstract node of an expression tree built from a style-source token stream. Create looks at the
 * next token and picks the subclass. Aliases are resolved through anchors that the visitor
 * collected when Load registered named nodes. Emit writes each anchored node's body once and
 * writes an alias symbol for every later occurrence of the same anchor, tracked in the shared item
 * set. ToString and Enumerate each start a traversal with a fresh BoundedCounter of 1000, and
 * implicit conversions turn strings and string arrays into nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

internal abstract class Expression3
{
    /// <summary>
    /// Anchor name of this node; when it is not empty, Load registers the node with the visitor and
    /// Emit uses it to avoid writing the body twice.
    /// </summary>
    private AnchorValue owner;

    private PathPattern context;

    private LayerGrid primary;

    private LayerGrid secondary;

    #region Abstract members

    internal abstract void Visit(IVisitor6 visitor);
    internal abstract void EmitBody(IVisitorHost host, ItemSetHolder items);
    public abstract void Accept(IVisitor7 visitor);
    internal abstract string ToDisplayString(BoundedCounter counter);
    internal abstract IEnumerable<Expression3> GetChildren(BoundedCounter counter);
    public abstract IResultType GetResultType();

    #endregion

    #region Constructors

    /// <summary>
    /// Both grids start as LayerGrid.Default and change only through Load, since their setters are
    /// private.
    /// </summary>
    public Expression3()
    {
        SetPrimary(LayerGrid.Default);
        SetSecondary(LayerGrid.Default);
    }

    #endregion

    #region Properties

    public AnchorValue GetOwner()
    {
        return owner;
    }

    public void SetOwner(AnchorValue value)
    {
        this.owner = value;
    }

    public PathPattern GetContext()
    {
        return context;
    }

    public void SetContext(PathPattern value)
    {
        this.context = value;
    }

    public LayerGrid GetPrimary()
    {
        return primary;
    }

    private void SetPrimary(LayerGrid value)
    {
        this.primary = value;
    }

    public LayerGrid GetSecondary()
    {
        return secondary;
    }

    private void SetSecondary(LayerGrid value)
    {
        this.secondary = value;
    }

    #endregion

    /// <summary>
    /// The node is registered with the visitor only when it has an anchor, so Create can later
    /// resolve an alias to this same node through TryGetAnchor.
    /// </summary>
    internal void Load(ContextualHandler2 handler, IVisitor6 visitor)
    {
        SetContext(handler.GetSource());
        if (!handler.GetOwner().IsEmpty())
        {
            SetOwner(handler.GetOwner());
            visitor.AddAnchor(this);
        }
        SetPrimary(handler.GetFirst());
        SetSecondary(handler.GetSecond());
    }

    /// <summary>
    /// Tests run in a fixed order: scalar, sequence, mapping, then alias. The first three only
    /// check the token with TryRead and let the new node's constructor read from the same source,
    /// while the alias token is taken with TryConsume.
    /// </summary>
    internal static Expression3 Create(IStyleSource source, IVisitor6 visitor)
    {
        FieldDescriptor3 scalar;
        if (StreamExtensions.TryRead<FieldDescriptor3>(source, out scalar))
            return new NamedReference3(source, visitor);

        SequenceMarker sequence;
        if (StreamExtensions.TryRead<SequenceMarker>(source, out sequence))
            return new CompositeExpression(source, visitor);

        MappingStartEvent mapping;
        if (StreamExtensions.TryRead<MappingStartEvent>(source, out mapping))
            return new Block(source, visitor);

        TypeAliasSymbol alias;
        if (StreamExtensions.TryConsume<TypeAliasSymbol>(source, out alias))
        {
            Expression3 anchored;
            // A known anchor returns the node already built, so the tree shares it; an unknown one
            // yields an AliasExpression that holds only the target name.
            if (!visitor.TryGetAnchor(alias.GetTarget(), out anchored))
                return new AliasExpression(alias.GetTarget());
            return anchored;
        }

        // Reached when the next token is none of the four kinds.
        throw new ArgumentException(StringDecoder2.GetString(1579433439), StringDecoder2.GetString(1579433352));
    }

    /// <summary>
    /// The first time an anchored node is emitted, Add puts its owner in the set and the body
    /// follows; when Add reports the owner is already present, only a TypeAliasSymbol is hosted and
    /// the body is skipped.
    /// </summary>
    internal void Emit(IVisitorHost host, ItemSetHolder items)
    {
        if (!GetOwner().IsEmpty())
        {
            if (!items.GetItems().Add(GetOwner()))
            {
                host.Host(new TypeAliasSymbol(GetOwner()));
                return;
            }
        }
        EmitBody(host, items);
    }

    public override string ToString()
    {
        BoundedCounter counter = new BoundedCounter(1000);
        return ToDisplayString(counter);
    }

    public IEnumerable<Expression3> Enumerate()
    {
        BoundedCounter counter = new BoundedCounter(1000);
        return GetChildren(counter);
    }

    #region conversion operators

    /// <summary>
    /// Wraps a plain string as a NamedReference3 node.
    /// </summary>
    public static implicit operator Expression3(string primitive) { return new NamedReference3(primitive); }

    public static implicit operator Expression3(string[] primitive)
    {
        // Each string goes through the implicit string conversion above, so the result is a
        // CompositeExpression of NamedReference3 items.
        return new CompositeExpression(primitive.Select<string, Expression3>(item => item));
    }

    /// <summary>
    /// Only NamedReference3 converts back to a string; any other node throws, with its result type
    /// in the message.
    /// </summary>
    public static explicit operator string(Expression3 primitive)
    {
        NamedReference3 result = primitive as NamedReference3;
        if (result != null)
            return result.GetValue();

        throw new ArgumentException(string.Format(StringDecoder2.GetString(1579433373), primitive.GetResultType()));
    }

    #endregion

    #region indexers

    /// <summary>
    /// Works only on a CompositeExpression, where i indexes its item list; any other node throws
    /// with its result type and the index. Both indexers share the name ItemsByIndex.
    /// </summary>
    [IndexerName("ItemsByIndex")]
    public Expression3 this[int i]
    {
        get
        {
            CompositeExpression composite = this as CompositeExpression;
            if (composite != null)
                return composite.GetItems()[i];

            throw new ArgumentException(string.Format(StringDecoder2.GetString(1579433060), GetResultType(), i));
        }
    }

    [IndexerName("ItemsByIndex")]
    public abstract Expression3 this[Expression3 p] { get; }

    #endregion
}
