/*
 * Partial class holding a list of shape containers. The constructor supplies an empty list through
 * SetShapeContainers, so the list starts out non-null.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using DraneZo;
using DraneZo.Operators;
using GalnoRas.Comparison.Options;
using GalnoRas.Comparison.Result;
internal sealed partial class ItemCollection
{
    private List<IShapeContainer> shapeContainers;
    internal ItemCollection()
    {
        this.SetShapeContainers(new List<IShapeContainer>());
    }
}
