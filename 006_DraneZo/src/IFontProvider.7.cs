/// <summary>
/// A node that also returns font information as an aack value.
/// </summary>
internal interface IFontProvider : INode
{
    aack GetFontInfo();
}
