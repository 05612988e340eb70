/// <summary>
/// Owns a shared list of DeclarationCollection items and a boolean flag, and builds seven helper
/// objects that each receive this instance. The helpers can reach the list and the flag through
/// this object. Their readonly fields are set once in the constructor.
/// </summary>
internal sealed class Resolver
{
    internal readonly ShapeTextFormat Tokens;
    internal readonly LineFormat Nodes;
    internal readonly CssLengthResolver Scopes;
    internal readonly ScopeResolver Errors;
    internal readonly StyleAttributeReader Attributes;
    internal readonly StyleDeclarationReader Entities;
    internal readonly ItemSearch Comments;

    private System.Collections.Generic.List<DeclarationCollection> _items;

    private bool _flag;

    internal Resolver()
    {
        // The list is assigned first so that any helper constructed below that uses this instance
        // finds a non-null list.
        SetItems(new System.Collections.Generic.List<DeclarationCollection>());
        Tokens = new ShapeTextFormat(this);
        Nodes = new LineFormat(this);
        Scopes = new CssLengthResolver(this);
        Errors = new ScopeResolver(this);
        Attributes = new StyleAttributeReader(this);
        Entities = new StyleDeclarationReader(this);
        Comments = new ItemSearch(this);
    }

    /// <summary>
    /// Returns the live list rather than a copy, so changes made through it show up in
    /// GetItemCount.
    /// </summary>
    internal System.Collections.Generic.List<DeclarationCollection> GetItems()
    {
        return _items;
    }

    private void SetItems(System.Collections.Generic.List<DeclarationCollection> a)
    {
        _items = a;
    }

    internal int GetItemCount()
    {
        return GetItems().Count;
    }

    internal void AddItem(DeclarationCollection a)
    {
        GetItems().Add(a);
    }

    internal bool GetFlag()
    {
        // Starts as false, since the constructor never sets it.
        return _flag;
    }

    internal void SetFlag(bool a)
    {
        _flag = a;
    }
}
