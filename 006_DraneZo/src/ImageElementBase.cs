/*
 * Models the painting of a named page resource by a Do operator. On construction it looks the name
 * up in the page's resources and prefers forms over images. A form's content operators are copied
 * in through the base class. For both kinds, a numeric group index in the stream dictionary
 * selects a graphics-state group from the structure. The closed, filled, stroked and name queries
 * then aggregate over the child operators, and CreateOptions lets subclasses supply the dictionary
 * that CreateBounds returns.
 */
using DraneZo;
using DraneZo.Operators;
using System;

abstract class ImageElementBase : ResourceHolderBase, IContentSource2, IContentOperator, ContentItem2, ChildPage, IContainerNode
{
    protected XForm form;
    protected XImage image;
    Do doOperator;
    IObjectGroup graphicsState;
    public abstract IFlowNode CreateOptions();
    public ImageElementBase(Do operatorDo, IContainerNode parent) : base(parent)
    {
        // The operator must be stored and the fields cleared before LoadResource runs, because
        // LoadResource reads doOperator and fills form, image and graphicsState. Clearing them
        // afterwards would wipe what it loaded.
        doOperator = operatorDo;
        graphicsState = null;
        form = null;
        image = null;
        LoadResource();
    }

    protected void LoadResource()
    {
        INamedNodeCollection formDictionary;
        Resources resources;
        string name;
        INamedNodeCollection imageDictionary;
        Nullable<int> groupIndex;
        {
            groupIndex = new Nullable<int>();
            resources = GetOwner().GetPage().GetResources2();
            // Without resources nothing is resolved, and form, image and graphicsState stay null.
            if (resources != null)
            {
                name = doOperator.Name;
                if (resources.Forms.ContainsName(name))
                {
                    form = resources.Forms[name];
                    formDictionary = form.StreamObject.GetDictionary();
                    if (formDictionary != null)
                    {
                        // The first key takes precedence. The second key is read only when the
                        // first is missing or not numeric.
                        if (formDictionary.Contains(StringTable5.Lookup(-845035576))
                            && formDictionary[StringTable5.Lookup(-845035576)].AsNumber() != null)
                            groupIndex = new Nullable<int>(formDictionary[StringTable5.Lookup(-845035576)].AsNumber().ToInt());
                        if (!groupIndex.HasValue
                            && formDictionary.Contains(StringTable5.Lookup(-844188207))
                            && formDictionary[StringTable5.Lookup(-844188207)].AsNumber() != null)
                            groupIndex = new Nullable<int>(formDictionary[StringTable5.Lookup(-844188207)].AsNumber().ToInt());
                    }
                    // When any of these checks fails, graphicsState stays null, and
                    // GetGraphicsState returns null.
                    if (groupIndex.HasValue
                        && GetStructure() != null
                        && GetStructure().GetGroups()[groupIndex.Value] != null)
                        graphicsState = GetStructure().GetGroups()[groupIndex.Value];
                    // Every operator of the form's content is added through the base class, in
                    // content order.
                    foreach (Operator op in form.Contents.Enumerate())
                        base.AddOperator(op);
                }
                else if (resources.Images.ContainsName(name))
                {
                    // For an image only the second dictionary key is consulted, and no operators
                    // are added.
                    image = resources.Images[name];
                    imageDictionary = image.GetStreamObject().GetDictionary();
                    if (imageDictionary != null
                        && imageDictionary.Contains(StringTable5.Lookup(-844188207))
                        && imageDictionary[StringTable5.Lookup(-844188207)].AsNumber() != null)
                        groupIndex = new Nullable<int>(imageDictionary[StringTable5.Lookup(-844188207)].AsNumber().ToInt());
                    if (groupIndex.HasValue
                        && GetStructure() != null
                        && GetStructure().GetGroups()[groupIndex.Value] != null)
                        graphicsState = GetStructure().GetGroups()[groupIndex.Value];
                }
            }
        }
    }

    public virtual INamedNodeCollection CreateBounds()
    {
        // CreateOptions is called a second time to read the dictionary; null options give null.
        if (CreateOptions() != null)
        {
            return CreateOptions().GetDictionary();
        }
        return null;
    }

    public virtual Operator GetOperator()
    {
        return doOperator;
    }

    public virtual bool IsClosed()
    {
        bool result = false;
        // The break leaves only the inner loop, so later children are still scanned, but once the
        // result is true it stays true. With no children the result is false.
        foreach (ContentItem2 item in GetChildren())
            foreach (IContentOperator op in item.GetOperators())
            {
                if (op.IsClosed())
                {
                    result = true;
                    break;
                }
            }
        return result;
    }

    public virtual bool IsFilled()
    {
        bool result = false;
        foreach (ContentItem2 item in GetChildren())
            foreach (IContentOperator op in item.GetOperators())
            {
                if (op.IsFilled())
                {
                    result = true;
                    break;
                }
            }
        return result;
    }

    public virtual bool IsStroked()
    {
        bool result = false;
        foreach (ContentItem2 item in GetChildren())
            foreach (IContentOperator op in item.GetOperators())
            {
                if (op.IsStroked())
                {
                    result = true;
                    break;
                }
            }
        return result;
    }

    public virtual bool IsClipping()
    {
        // The element counts as clipping when it is stroked, filled or closed, checked in that
        // order.
        if (IsStroked())
        {
            return true;
        }
        if (IsFilled())
        {
            return true;
        }
        return IsClosed();
    }

    public virtual string GetName()
    {
        string result = string.Empty;
        // Names are joined in child and operator order with no separators, so operators named re
        // and f give ref. With no children the result is an empty string.
        foreach (ContentItem2 item in GetChildren())
            foreach (IContentOperator op in item.GetOperators())
            {
                result += op.GetName();
            }
        return result;
    }

    public virtual string GetValue()
    {
        return StringTable5.Lookup(-845082739);
    }

    public override IObjectGroup GetGraphicsState()
    {
        return graphicsState;
    }
}
