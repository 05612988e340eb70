/// <summary>
/// Reports a full name and an IPageMetrics owner.
/// </summary>
internal interface INamedElement {
    IPageMetrics GetOwner();
    string GetFullName();
}
