/*
 * Ties a shape to up to two named placeholders and gathers the declaration sets that apply to it
 * from the shape's stylesheet. CreateLabel turns the primary placeholder into a cad_key-value
 * selector, or the secondary one if no primary is set. BuildStyleList looks that selector up
 * first. For shapes that are not plain, it then adds blocks matched by id selectors and finally
 * the node's own declaration property. GetPlaceholderType reads only the primary placeholder and
 * falls back to Title when it is missing.
 */
using Aspose.Slides;
using GalnoRas.Editor;
using System;
using System.Linq;
using System.Text;

/// <summary>
/// A base class for shapes bound to placeholders
/// </summary>
internal abstract class PlaceholderShapeBase : ShapeBase2
{
    /// <summary>
    /// Takes precedence over secondaryPlaceholder in CreateLabel.
    /// </summary>
    private INamedValue primaryPlaceholder;
    private INamedValue secondaryPlaceholder;

    protected PlaceholderShapeBase(EditableDocument editDocument) : base(editDocument)
    {
    }

    protected PlaceholderShapeBase(ShapeBase2 parent, NodeWrapper content) : base(parent, content)
    {
    }

    internal SelectorGroup CreateLabel()
    {
        if (GetPrimaryPlaceholder() != null)
        {
            // A key k with value v gives the selector text cad_k-v.
            return SelectorGroup.Convert((ISelector)new LiteralValue(string.Format("cad_{0}-{1}", GetPrimaryPlaceholder().GetKey(), GetPrimaryPlaceholder().GetValue())));
        }
        if (GetSecondaryPlaceholder() == null)
        {
            // With neither placeholder set there is no label, and BuildStyleList skips the lookups
            // that depend on it.
            return null;
        }
        return SelectorGroup.Convert((ISelector)new LiteralValue(string.Format("cad_{0}-{1}", GetSecondaryPlaceholder().GetKey(), GetSecondaryPlaceholder().GetValue())));
    }

    /// <summary>
    /// Gets placeholder type of the primary placeholder
    /// </summary>
    /// <returns>Placeholder type, or the default type when no primary placeholder is specified</returns>
    internal PlaceholderType GetPlaceholderType()
    {
        if (!HasPrimaryPlaceholder())
        {
            return PlaceholderType.Title;
        }
        // Derived by parsing the primary placeholder's value with PlaceholderInfo; the secondary
        // placeholder never affects the result.
        return new PlaceholderInfo(GetPrimaryPlaceholder().GetValue()).Type;
    }

    /// <summary>
    /// Gets primary placeholder if specified
    /// </summary>
    /// <returns>Primary placeholder if specified</returns>
    internal INamedValue GetPrimaryPlaceholder()
    {
        return primaryPlaceholder;
    }

    /// <summary>
    /// Sets primary placeholder
    /// </summary>
    /// <param name="id"></param>
    internal void SetPrimaryPlaceholder(INamedValue id)
    {
        primaryPlaceholder = id;
    }

    /// <summary>
    /// Gets secondary placeholder if specified
    /// </summary>
    /// <returns>Secondary placeholder if specified</returns>
    internal INamedValue GetSecondaryPlaceholder()
    {
        return secondaryPlaceholder;
    }

    internal void SetSecondaryPlaceholder(INamedValue id)
    {
        secondaryPlaceholder = id;
    }

    internal bool HasPrimaryPlaceholder()
    {
        return GetPrimaryPlaceholder() != null;
    }

    internal virtual bool IsPlainShape()
    {
        // A shape counts as plain unless its parent is a StyleRuleWrapper or a GroupShapeWrapper.
        return !(GetParent() is StyleRuleWrapper) && !(GetParent() is GroupShapeWrapper);
    }

    /// <summary>
    /// Items are added in a fixed order: the label's block, the flagged id block, one block per
    /// attribute entry name, then the node's declaration property. When the shape has no underlying
    /// shape, an empty Resolver is returned.
    /// </summary>
    protected static Resolver BuildStyleList(PlaceholderShapeBase shape)
    {
        StyleBlock item;
        Resolver stylesCollection = new Resolver();
        if (shape.GetShape() == null)
        {
            return stylesCollection;
        }
        CssStylesheet stylesheet = shape.GetStylesheet();
        SelectorGroup element = shape.CreateLabel();
        AttributeSet attributes = shape.GetShape().GetNode().GetAttributes();
        // The flag records whether the attributes contain one resolved name; it later decides
        // whether the id block for that name is added.
        stylesCollection.SetFlag(attributes.Contains(StringResolver.GetString(-1069179709)));
        // A plain shape with a label stops after its label block, so no id-based or node
        // declarations are gathered for it; a plain shape without a label takes the full path
        // below.
        if (shape.IsPlainShape() && element != null)
        {
            item = stylesheet[element.ToString(), false];
            if (item != null)
            {
                stylesCollection.AddItem(item.GetContents());
            }
            return stylesCollection;
        }
        if (element != null)
        {
            item = stylesheet[element.ToString(), false];
            if (item != null)
            {
                stylesCollection.AddItem(item.GetContents());
            }
        }
        if (stylesCollection.GetFlag())
        {
            IdSelector idSelector = new IdSelector(StringResolver.GetString(-1069179709));
            item = stylesheet[idSelector.ToString(), false];
            if (item != null)
            {
                stylesCollection.AddItem(item.GetContents());
            }
        }
        attributes = shape.GetShape().GetNode().GetAttributes();
        if (attributes.GetEntry() != null)
        {
            attributes = shape.GetShape().GetNode().GetAttributes();
            // Each entry name is looked up as an id selector, and names with no matching block are
            // skipped.
            foreach (string name in attributes.GetEntry())
            {
                IdSelector nameSelector = new IdSelector(name);
                item = stylesheet[nameSelector.ToString(), false];
                if (item != null)
                {
                    stylesCollection.AddItem(item.GetContents());
                }
            }
        }
        DeclarationBlock declarations = (DeclarationBlock)shape.GetShape().GetNode().GetProperty(StringResolver.GetString(-1069087677));
        if (declarations != null)
        {
            // Added last, after all stylesheet blocks; a null property adds nothing.
            stylesCollection.AddItem(declarations.Declarations());
        }
        return stylesCollection;
    }
}
