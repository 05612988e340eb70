/// <summary>
/// Keeps an ordered list of mfe items that AddItem appends to. GetItems returns that same list
/// instance rather than a copy, so changes a caller makes to it show up in later calls.
/// </summary>
internal sealed class EntryCollection : txo<System.Collections.Generic.List<mfe>> {
    #region " Fields "

    private readonly System.Collections.Generic.List<mfe> _operators =
      new System.Collections.Generic.List<mfe>();

    #endregion

    #region " Constructors "

    public EntryCollection(IDocumentContext documentInfo)
      : base(documentInfo) {
    }

    #endregion

    #region " Methods "

    internal void AddItem(mfe op) {
      _operators.Add(op);
    }

    #region Overrides
    public override System.Collections.Generic.List<mfe> GetItems() {
      return _operators;
    }
    #endregion

    #endregion
}
