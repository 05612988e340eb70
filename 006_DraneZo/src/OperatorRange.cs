/*
 * Holds a structure node's position, a signed index and a page code, set by the constructor. It
 * also keeps two PropertyDeclaration lists, taken from RenderOptions6's end and start rules. The
 * index and code can be changed later through setters, and Clear drops both lists. IsSelectable
 * tests the index against the negated OperandBase.DefaultLimit. ToString uses that test and the
 * code to describe the node.
 */
using System;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// Internal class-helper representing absolute hierarchy.
/// </summary>
internal sealed class OperatorRange : NodeBase5
{
    #region Member variables

    private int position = 0;
    private int index = 0;
    /// <summary>
    /// A code of -1 marks no page, and ToString leaves the page number out in that case.
    /// </summary>
    private int code = -1;

    private List<PropertyDeclaration> childItems = null;
    private List<PropertyDeclaration> extraItems = null;

    #endregion

    #region Constructors

    public OperatorRange(NodeBase6 item, int structParentKey, int structParentIndex, int simplePageNumber, RenderOptions6 pageStructure) 
        : base(item)
    {
        position = structParentKey;
        index = structParentIndex;
        code = simplePageNumber;
        // End rules become ChildItems and start rules become ExtraItems.
        childItems = pageStructure.GetEndRules();
        extraItems = pageStructure.GetStartRules();
    }
    #endregion

    #region Ovride methods
    public override bool IsEmpty()
    {
        return false;
    }
    #endregion

    #region Public methods
    public int Position()
    {
        return position;
    }

    public int Index()
    {
        return index;
    }

    public void SetIndex(int value)
    {
        index = value;
    }

    public override bool IsSelectable()
    {
        return index == -OperandBase.DefaultLimit;
    }

    public int Code()
    {
        return code;
    }

    public void SetCode(int value)
    {
        code = value;
    }

    public List<PropertyDeclaration> ChildItems()
    {
        return childItems;
    }

    public List<PropertyDeclaration> ExtraItems()
    {
        return extraItems;
    }

    public void Clear()
    {
        // After this, ChildItems and ExtraItems return null, so callers must handle null.
        childItems = null;
        extraItems = null;
    }
    #endregion

    private static string FormatNumber(int value)
    {
        return PageLayoutBase.GetObjectName(value);
    }

    public override string ToString()
    {
        var result = new StringBuilder(64);

        result.Append("Struct");
        result.Append(ValueRecord.FormatSigned(index));

        // The orphan text takes precedence over the page text. The page text needs both a
        // non-negative index and a code other than -1.
        if (IsSelectable())
            result.Append(" orphan").Append(code != -1 ? "(" + FormatNumber(code) + ")" : string.Empty);
        else if ((index >= 0) && (code != -1))
            result.Append(" laid down on page(").Append(FormatNumber(code)).Append(')');

        result.Append(" SubType=");
        result.Append(position);
        result.Append(']');

        return result.ToString();
    }
}
