/// <summary>
/// Syntax node for a class declaration that holds a name, a base list, entries and a read-only
/// array of decorator members, all set once in the constructor through private setters. Rewrite
/// hands the children to the enumerator in a fixed order: the member list first, then name, base
/// list and entries. Accept dispatches to the visitor's class-declaration method. WithChildren
/// returns this same node when the member array has the same items and the other three children
/// compare equal with ==. Otherwise it builds a new node through Create, which takes members first
/// while the constructor takes name first.
/// </summary>
sealed class ClassDeclarationNode : Declaration, IResourceProvider4
{
    readonly ReadOnlyArray<DecoratorNode> _members;
    IdentifierExpression2 _name;
    ListBackedPropertyHost _baseList;
    EntryList4 _entries;

    #region ctor

    public ClassDeclarationNode(IdentifierExpression2 name, ListBackedPropertyHost baseList, EntryList4 entries, ReadOnlyArray<DecoratorNode> members)
        : base(NodeKind5.ClassDeclaration)
    {
        SetName(name);
        SetBaseList(baseList);
        SetEntries(entries);

        _members = members;
    }

    #endregion ctor

    #region implementation

    internal override ElementBase Rewrite(ref ExpressionContext.NodeEnumerator enumerator)
    {
        ElementBase result = enumerator.NextListThenOptionals<DecoratorNode>(Members(), Name(), BaseList(), Entries());

        return result;
    }

    protected internal override object Accept(NodeVisitor visitor) { return visitor.VisitClassDeclaration(this); }

    #endregion implementation

    #region accessors

    public IdentifierExpression2 Name()
    {
        return this._name;
    }

    void SetName(IdentifierExpression2 value)
    {
        this._name = value;
    }

    public ListBackedPropertyHost BaseList()
    {
        return _baseList;
    }

    void SetBaseList(ListBackedPropertyHost value)
    {
        _baseList = value;
    }

    public EntryList4 Entries()
    {
        return _entries;
    }

    void SetEntries(EntryList4 value)
    {
        _entries = value;
    }

    public ReadOnlyArray<DecoratorNode> Members()
    {
        return _members;
    }

    #endregion accessors

    #region update

    static ClassDeclarationNode Create(
      ReadOnlyArray<DecoratorNode> members,
      IdentifierExpression2 name,
      ListBackedPropertyHost baseList,
      EntryList4 entries)
    {
        return new ClassDeclarationNode(name, baseList, entries, members);
    }

    public ClassDeclarationNode WithChildren(
      ReadOnlyArray<DecoratorNode> members,
      IdentifierExpression2 name,
      ListBackedPropertyHost baseList,
      EntryList4 entries)
    {
        if (members.SameItems(Members()) &&
          name == Name() &&
          baseList == BaseList() &&
          entries == Entries())
            return this;

        return Create(members, name, baseList, entries);
    }

    #endregion update
}
