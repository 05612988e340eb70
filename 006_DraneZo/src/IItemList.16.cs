/// <summary>
/// Item list that attaches an ihp, appends or prepends lists of pax, and gets or sets its count.
/// </summary>
internal interface IItemList
{
    void Attach(ihp p0);
    void Append(global::System.Collections.Generic.List<pax> p0);
    void Prepend(global::System.Collections.Generic.List<pax> p0);
    global::System.Int32 GetCount();
    void SetCount(global::System.Int32 p0);
}
