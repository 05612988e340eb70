/*
 * Wraps one content operator as a leaf child node and sorts it into three groups. A text-show
 * operator with non-empty text is inline. BI, EI and ID are deprecated, and so is Do when the page
 * resources hold images. The fill and stroke operators are paint operators, and so is Do when it
 * is not deprecated. IsClosed and GetDescription combine these checks, and GetChildren returns the
 * item itself as its only child.
 */
using DraneZo;
using DraneZo.Operators;
using System.Collections.Generic;

internal sealed class OperatorItem : ChildNode, IContentOperator, IMaskable
{
    private Operator operatorValue;

    public OperatorItem(Operator value, INodeContainer container)
        : base(container)
    {
        operatorValue = value;
    }

    public Operator GetOperator()
    {
        return operatorValue;
    }

    public bool IsInline()
    {
        bool result = false;
        if (GetOperator() is TextShowOperator)
        {
            // A text-show operator with null or empty text is not inline.
            result = !string.IsNullOrEmpty((GetOperator() as TextShowOperator).Text);
        }

        return result;
    }

    public bool IsPaintOperator()
    {
        bool result = false;
        if (GetOperator() is ClosePathFillStroke || GetOperator() is FillStroke || GetOperator() is ClosePathEOFillStroke || GetOperator() is EOFillStroke)
        {
            result = true;
        }
        else if (GetOperator() is Fill || GetOperator() is ObsoleteFill || GetOperator() is EOFill)
        {
            result = true;
        }
        else if (GetOperator() is ClosePathStroke || GetOperator() is Stroke)
        {
            result = true;
        }
        else if (GetOperator() is Do)
        {
            result = !IsDeprecated();
        }

        return result;
    }

    public bool IsDeprecated()
    {
        bool result = false;
        if (GetOperator() is DraneZo.Operators.BI || GetOperator() is DraneZo.Operators.EI)
        {
            result = true;
        }
        else if (GetOperator() is ID)
        {
            result = true;
        }
        else if (GetOperator() is Do)
        {
            // Do items must have a context whose content owner can be reached, because this chain
            // is followed without null checks.
            Resources resources = GetContext().GetContentOwner().GetPageResources();
            if (resources != null && resources.Images.Count > 0)
            {
                result = true;
            }
        }

        return result;
    }

    public bool IsClosed()
    {
        if (IsDeprecated() || IsPaintOperator())
        {
            return true;
        }

        return IsInline();
    }

    /// <summary>
    /// Returns the text only for a text-show operator, and null for every other operator.
    /// </summary>
    public string GetSymbol()
    {
        string result = null;
        if (GetOperator() is TextShowOperator)
        {
            result = (GetOperator() as TextShowOperator).Text;
        }

        return result;
    }

    public string GetDescription()
    {
        // The checks run in order (inline, then deprecated, then paint), and the first match
        // chooses the string. If none match, the result stays empty.
        string result = string.Empty;
        if (IsInline())
        {
            result = StringDecoder2.GetString(1580483930);
        }
        else if (IsDeprecated())
        {
            result = StringDecoder2.GetString(1580461630);
        }
        else if (IsPaintOperator())
        {
            result = StringDecoder2.GetString(1580238528);
        }

        return result;
    }

    /// <summary>
    /// Leaf node: the returned list holds only this item.
    /// </summary>
    public override List<IContentOperator> GetChildren()
    {
        List<IContentOperator> list = new List<IContentOperator>();
        list.Add(this);
        return list;
    }

    public override string ToString()
    {
        return base.ToString() + StringDecoder2.GetString(1580926058) + operatorValue.ToString();
    }
}
