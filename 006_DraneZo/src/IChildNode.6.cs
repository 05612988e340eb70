/// <summary>
/// COM-visible DOM ChildNode binding whose Remove method is exposed under the name remove.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[SvgElement("ChildNode")]
[Dom]
[ElementKind((ApiLevel)3)]
internal interface IChildNode
{
    [SvgElement("remove")]
    void Remove();
}
