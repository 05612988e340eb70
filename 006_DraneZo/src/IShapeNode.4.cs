/// <summary>
/// DOM node exposing its cqe shape, a parent range and a layout list.
/// </summary>
interface IShapeNode : IOutlineNode, IDomNode, IExtendedNode
{
    cqe Shape();
    IRange2 Parent3();
    IDomList Layout();
}
