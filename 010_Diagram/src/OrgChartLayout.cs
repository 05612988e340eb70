//.net 
using System.Collections.Generic;

//own
using Aspose.Diagram.AutoLayout;
using RouteStyleValue = Aspose.Diagram.RouteStyleValue;

/// <summary>
/// Lays out shapes as an org chart. The layout direction decides which node extent is treated as
/// the primary axis, and which signs the child offsets take.
/// </summary>
internal sealed class OrgChartLayout : LayoutEngineBase
{
    public OrgChartLayout(LayoutOptions option)
        : base(option)
    { }

    /// <summary>
    /// Only RightThenDown and LeftThenDown count as horizontal. Every other direction, including
    /// unknown values, is treated as vertical.
    /// </summary>
    bool IsVerticalDirection()
    {
        if (this.GetDirection() == LayoutDirection.RightThenDown
            || this.GetDirection() == LayoutDirection.LeftThenDown)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// The primary extent is vea for vertical directions and veb for horizontal ones.
    /// GetSecondaryExtent returns the other of the two.
    /// </summary>
    internal double GetPrimaryExtent(LayoutNode3 info)
    {
        if (IsVerticalDirection() == false)
            return info.veb;
        else
            return info.vea;
    }

    internal double GetSecondaryExtent(LayoutNode3 info)
    {
        if (IsVerticalDirection() == false)
            return info.vea;
        else
            return info.veb;
    }

    /// <summary>
    /// Returns 1.5 for vertical directions and 2/3 for horizontal ones. 3 / 2f is the float 1.5,
    /// which widens to exactly 1.5 as a double.
    /// </summary>
    internal double GetDefaultRatio()
    {
        if (IsVerticalDirection() == false)
            return 2 / 3d;
        else
            return 3 / 2f;
    }

    /// <summary>
    /// Maps the two offsets onto vec and ved according to direction, and ved is negated in every
    /// case. Example with middleDim 2 and middleDimH 1: DownThenLeft gives vec -2, ved -1;
    /// RightThenDown gives vec 1, ved -2; DownThenRight gives vec 2, ved -1.
    /// </summary>
    internal void SetPosition(LayoutNode3 info, double middleDim, double middleDimH)
    {
        switch (this.GetDirection())
        {
            case LayoutDirection.DownThenLeft:
                {
                    info.vec = -middleDim;
                    info.ved = -middleDimH;
                    break;
                }

            case LayoutDirection.RightThenDown:
                {
                    info.vec = middleDimH;
                    info.ved = -middleDim;
                    break;
                }

            case LayoutDirection.LeftThenDown:
                {
                    info.vec = -middleDimH;
                    info.ved = -middleDim;
                    break;
                }


            case LayoutDirection.DownThenRight:
            default:
                {
                    info.vec = middleDim;
                    info.ved = -middleDimH;
                    break;
                }
        }
    }

    /// <summary>
    /// DownThenLeft, DownThenRight and any unlisted direction all share the top-to-bottom route
    /// style.
    /// </summary>
    protected override RouteStyleValue GetRouteStyle()
    {
        switch (this.GetDirection())
        {
            case LayoutDirection.RightThenDown:
                return RouteStyleValue.OrganizationChartLeftToRight;
            case LayoutDirection.LeftThenDown:
                return RouteStyleValue.OrganizationChartRightToLeft;
            case LayoutDirection.DownThenLeft:
                return RouteStyleValue.OrganizationChartTopToBottom;
            case LayoutDirection.DownThenRight:
            default:
                return RouteStyleValue.OrganizationChartTopToBottom;
        }
    }

    /// <summary>
    /// For each index i of ykb(), this builds a layout tree from ykc()[i], arranges it at the
    /// origin, and wraps the shapes of ykb()[i] in a LayoutGroup. Because the two lists are read
    /// with the same index, ykc() must have at least as many entries as ykb(). ArrangeInRows then
    /// places the finished groups.
    /// </summary>
    protected override void ArrangeShapes()
    {
        List<LayoutGroup> connGroupList = new List<LayoutGroup>(); ;
        for (int i = 0; i < graph.ykb().Count; i++)
        {
            LayoutNode node = LayoutNode.Build(graph.ykc()[i], this);
            node.Arrange(0, 0);
            LayoutGroup ainfo = new LayoutGroup();
            ainfo.jpp.AddRange(graph.ykb()[i]);
            ainfo.jpw();
            connGroupList.Add(ainfo);
        }

        this.ArrangeInRows(connGroupList);
    }
}
