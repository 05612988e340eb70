/*
 * Holds a content element's width, height, style, border, child items and links, with a getter and
 * setter method pair for each. The two-value constructor also stores its arguments in the
 * inherited aajl and aajm fields, which Copy passes on to the new instance. Copy builds a fresh
 * item and fills its own lists with per-element copies made by each member's copy method, so the
 * copy shares no list with the source.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class ContentItem : ContentBase, IChildContainer
{
    private float width;
    private float height;
    private List<Child> children;
    private List<Link> links;
    private Style2 style;
    private Border2 border;

    public ContentItem()
    {
        children = new List<Child>();
        links = new List<Link>();
        // Every constructor starts with an empty Style2, so Style() is non-null until SetStyle is
        // given null; border stays null until SetBorder is called.
        InitStyle();
    }

    public ContentItem(float first, float second)
    {
        children = new List<Child>();
        links = new List<Link>();
        InitStyle();
        aajl = first;
        aajm = second;
    }

    private void InitStyle()
    {
        style = new Style2();
    }

    public float Width()
    {
        return width;
    }

    public void SetWidth(float value)
    {
        width = value;
    }

    public float Height()
    {
        return height;
    }

    public void SetHeight(float value)
    {
        height = value;
    }

    public Style2 Style()
    {
        return style;
    }

    public void SetStyle(Style2 value)
    {
        style = value;
    }

    public Border2 Border()
    {
        return border;
    }

    public void SetBorder(Border2 value)
    {
        border = value;
    }

    /// <summary>
    /// aajs returns the same result as Copy.
    /// </summary>
    public override object aajs()
    {
        return Copy();
    }

    public override object Copy()
    {
        ContentItem copy = new ContentItem(aajl, aajm);
        if (Style() != null)
        {
            copy.SetStyle((Style2)Style().dtlj());
        }
        if (links != null)
        {
            foreach (Link link in links)
            {
                copy.Links().Add(link.dvxt());
            }
        }
        // aajj and aajk are assigned directly rather than copied through a copy method.
        copy.aajj = aajj;
        copy.aajk = aajk;
        if (border != null)
        {
            // The border is copied through its Mapper view; the cast throws at run time if the
            // border object is not that Mapper type.
            copy.border = (Border2)((Mapper<Source, Link>)border).azxj();
        }
        if (children != null)
        {
            foreach (Child child in children)
            {
                copy.Children().Add(child.acey());
            }
        }
        return copy;
    }

    public IList Children()
    {
        return children;
    }

    public void SetChildren(IList value)
    {
        // Clearing comes before adding, so passing this item's own list from Children() leaves it
        // empty; every element of value must be a Child, or the loop throws an
        // InvalidCastException.
        children.Clear();
        foreach (Child child in value)
        {
            children.Add(child);
        }
    }

    public IList Links()
    {
        return links;
    }

    public void SetLinks(IList value)
    {
        // Same clear-then-add rule as SetChildren: every element of value must be a Link.
        links.Clear();
        foreach (Link link in value)
        {
            links.Add(link);
        }
    }
}
