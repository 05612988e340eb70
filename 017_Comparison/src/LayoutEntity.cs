/*
 * Abstract layout tree entry holding text, an index, a document node, bounds, an entity type, a
 * parent and children. Only the child list is created up front, and it starts empty.
 */
using System.Collections.Generic;
using System.Drawing;
using ZenbeMex;
using ZenbeMex.Layout;
internal abstract class LayoutEntity
{
    private object tag;
    protected string text;
    protected int index;
    protected Node node;
    protected RectangleF bounds;
    protected ZenbeMex.Layout.LayoutEntityType entityType;
    protected LayoutEntity parent;
    protected List<LayoutEntity> children = new List<LayoutEntity>();
    protected LayoutEntity()
    {
    }
}
