/// <summary>
/// Page information: a label, the layout owner and a string lookup.
/// </summary>
internal interface IPageInfo {
    string GetLabel();
    ILayoutOwner GetOwner();
    IStringLookup GetStrings();
}
