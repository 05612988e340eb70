/*
 * Holds four page margin values and moves them between memory and XML attributes. ReadAttributes
 * matches each attribute of the current element by name and parses it with Table.ParseLength.
 * WriteNonZeroAttributes and WriteAllAttributes write the same four names. IsEmpty and HasMargins
 * both test for zero margins, but with different comparisons.
 */
using System;
using System.Xml;

namespace DraneZo;

/// <summary>
/// Represents a page margin info
/// </summary>
public sealed partial class MarginInfo:
    ICloneable
{
    private double leftMargin;

    private double rightMargin;

    private double topMargin;

    private double bottomMargin;

    /// <summary>
    /// Inializes a new instance of the <see cref="MarginInfo"/> class.
    /// </summary>
    /// <param name="left">The left margin</param>
    /// <param name="bottom">The bottom margin</param>
    /// <param name="right">The right margin</param>
    /// <param name="top">The top margin</param>
    public MarginInfo(double left, double bottom, double right, double top)
    {
        // The parameters arrive in left, bottom, right, top order, unlike the Left, Right, Top,
        // Bottom order the writers use, so bottom must be passed second.
        leftMargin = left;
        bottomMargin = bottom;
        rightMargin = right;
        topMargin = top;
    }

    /// <summary>
    /// Gets or sets the left bound of the margin's rectangle
    /// </summary>
    public double Left {
        get
        {
            return leftMargin;
        }
        set
        {
            leftMargin = value;
        }
    }

    /// <summary>
    /// Gets or sets the right bound of the margin's rectangle
    /// </summary>
    public double Right
    {
        get
        {
            return rightMargin;
        }
        set
        {
            rightMargin = value;
        }
    }

    /// <summary>
    /// Gets or sets the top bound of the margin's rectangle
    /// </summary>
    public double Top {
        get
        {
            return topMargin;
        }
        set
        {
            topMargin = value;
        }
    }

    /// <summary>
    /// Gets or sets the bottom bound of the margin's rectangle
    /// </summary>
    public double Bottom {
        get
        {
            return bottomMargin;
        }
        set
        {
            bottomMargin = value;
        }
    }

    /// <see cref="ICloneable.Clone"/>
    public object Clone()
    {
        // Builds a separate instance with the same four values; since they are doubles, later
        // changes to the copy never reach this one.
        MarginInfo marginInfo = new MarginInfo();
        marginInfo.Left = Left;
        marginInfo.Right = Right;
        marginInfo.Top = Top;
        marginInfo.Bottom = Bottom;
        return marginInfo;
    }

    internal bool IsEmpty()
    {
        // CommonHelpers.IsWithinEpsilon is used instead of ==, so margins that are merely near
        // zero still count as empty.
        if (CommonHelpers.IsWithinEpsilon(Left, 0.0) && CommonHelpers.IsWithinEpsilon(Right, 0.0) && CommonHelpers.IsWithinEpsilon(Top, 0.0))
        {
            return CommonHelpers.IsWithinEpsilon(Bottom, 0.0);
        }
        return false;
    }

    internal void WriteNonZeroAttributes(XmlTextWriter textWriter)
    {
        // The whole group is skipped only when IsEmpty holds. Each side is then tested exactly, so
        // a near-zero side is still written once any other side is set.
        if (!IsEmpty())
        {
            if (Left != 0.0)
            {
                // The parameterless double.ToString formats with the current culture.
                textWriter.WriteAttributeString(StringDecoder2.GetString(1581166661), Left.ToString());
            }

            if (Right != 0.0)
            {
                textWriter.WriteAttributeString(StringDecoder2.GetString(1581166686), Right.ToString());
            }

            if (Top != 0.0)
            {
                textWriter.WriteAttributeString(StringDecoder2.GetString(1581218582), Top.ToString());
            }

            if (Bottom != 0.0)
            {
                textWriter.WriteAttributeString(StringDecoder2.GetString(1581168514), Bottom.ToString());
            }
        }
    }

    internal void WriteAllAttributes(XmlTextWriter textWriter)
    {
        // All four attributes are written even when zero.
        textWriter.WriteAttributeString(StringDecoder2.GetString(1581166661), Left.ToString());
        textWriter.WriteAttributeString(StringDecoder2.GetString(1581166686), Right.ToString());
        textWriter.WriteAttributeString(StringDecoder2.GetString(1581218582), Top.ToString());
        textWriter.WriteAttributeString(StringDecoder2.GetString(1581168514), Bottom.ToString());
    }

    internal void ReadAttributes(XmlReader xmlReader)
    {
        // Attributes are visited by index. When there are any, the reader ends positioned on the
        // last attribute rather than on its element.
        int attributeCount = xmlReader.AttributeCount;
        for (int i = 0; i < attributeCount; i++)
        {
            xmlReader.MoveToAttribute(i);
            string name = xmlReader.Name;
            // Other attribute names are ignored, and sides missing from the element keep their
            // current values.
            if (name == StringDecoder2.GetString(1581166661))
            {
                Left = Table.ParseLength(xmlReader.Value);
            }
            else if (name == StringDecoder2.GetString(1581166686))
            {
                Right = Table.ParseLength(xmlReader.Value);
            }
            else if (name == StringDecoder2.GetString(1581218582))
            {
                Top = Table.ParseLength(xmlReader.Value);
            }
            else if (name == StringDecoder2.GetString(1581168514))
            {
                Bottom = Table.ParseLength(xmlReader.Value);
            }
        }
    }

    internal bool HasMargins()
    {
        // The comparison is exact, so a side that is near zero but not exactly zero makes this
        // return true even while IsEmpty also returns true.
        if (Left == 0.0 && Right == 0.0 && Top == 0.0)
        {
            return Bottom != 0.0;
        }
        return true;
    }
}
