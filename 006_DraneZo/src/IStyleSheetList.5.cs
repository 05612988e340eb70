/// <summary>
/// Style sheet that is also an enumerable collection of style sheets. It adds an owner node getter
/// and setter, a rule array, and a setter for media text.
/// </summary>
internal interface IStyleSheetList : IStyleSheet, IXmlCursor, IItemCollection2, System.Collections.Generic.IEnumerable<IStyleSheet>, System.Collections.IEnumerable
{
    OwnerNode GetOwnerNode();
    void SetOwnerNode(OwnerNode p0);
    CssRuleEntry[] GetRuleArray();
    void SetMediaText(string p0);
}
