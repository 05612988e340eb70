/*
 * Represents one path figure: a start point, closed, filled and stroked flags, and a list of mqi
 * segments held by the lzr<mqi> base and reached through ddzr. It can be built from values or read
 * from XML. When read, each child element's name selects one of four segment types, each
 * constructed with this figure, and an unknown name throws. Visitors may skip the figure, and a
 * copy takes the flags first and then the segments through ddzs.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;

internal sealed partial class PathFigure : lzr<mqi>
{
    internal PathFigure(XpsContext xpsDocument, PointF absPos, List<mqi> children, bool isClosed = false)
        : base(xpsDocument)
    {
        // Both base constructors start with isFilled true and leave isStroked at its default of
        // false.
        this.isFilled = true;
        this.startPoint = absPos;
        this.isClosed = isClosed;
        foreach (mqi child in children)
        {
            // Children are added in the given order; the list object passed in is not kept.
            this.ddzr().Add(child);
        }
    }

    internal PathFigure(XpsContext xpsDocument, PointF absPos, bool isClosed = false)
        : this(xpsDocument)
    {
        this.startPoint = absPos;
        this.isClosed = isClosed;
    }

    internal PathFigure(XpsContext xpsDocument)
        : base(xpsDocument)
    {
        this.isFilled = true;
    }

    internal override void ReadAttributes(XmlElement xElement)
    {
        this.isClosed = XmlAttributeReader.eqhj(xElement, StringResources.wuy(923074825), false);
        this.startPoint = XmlAttributeReader.eqhl(xElement, StringResources.wuy(923073758), true);
        string clipRule = XmlAttributeReader.eqhh(xElement, StringResources.wuy(923074840), false);
        // isFilled is true when the attribute is missing, empty or equal to the resource value;
        // any other value makes it false.
        this.isFilled = string.IsNullOrEmpty(clipRule) || clipRule == StringResources.wuy(922943474);

        foreach (XmlNode node in xElement.ChildNodes)
        {
            // Text, whitespace and comment nodes are skipped.
            XmlElement elem = node as XmlElement;
            if (elem == null)
            {
                continue;
            }
            string name = elem.Name;
            if (name == StringResources.wuy(923074855))
            {
                // The new segment objects are not stored here; each constructor receives this
                // figure.
                new snx(elem, this);
            }
            else if (name == StringResources.wuy(923075070))
            {
                new oxp(elem, this);
            }
            else if (name == StringResources.wuy(923074964))
            {
                new rjo(elem, this);
            }
            else if (name == StringResources.wuy(923074988))
            {
                new bbd(elem, this);
            }
            else
            {
                // The message names the parent element, not the unrecognised child.
                throw new System.ArgumentException(string.Format(StringResources.wuy(923087805), xElement.Name, StringResources.wuy(923074936)));
            }
        }
    }

    internal override void Accept(XpsVisitor x)
    {
        // When the first callback returns false, neither the base traversal nor the closing
        // callback runs.
        if (!x.__n09728bf3126b985dad95603a(this))
            return;
        base.Accept(x);
        x.__n3ad106ac9df60bcdfa3c437e(this);
    }

    public List<mqi> GetSegments()
    {
        // femg runs before the segment list is handed out.
        femg();
        return ddzr();
    }

    public bool GetIsClosed()
    {
        return this.isClosed;
    }

    public void SetIsClosed(bool value)
    {
        this.isClosed = value;
    }

    internal bool GetIsStroked()
    {
        return this.isStroked;
    }

    internal void SetIsStroked(bool value)
    {
        this.isStroked = value;
    }

    public PointF GetStartPoint()
    {
        return this.startPoint;
    }

    public void SetStartPoint(PointF value)
    {
        this.startPoint = value;
    }

    public bool GetIsFilled()
    {
        return this.isFilled;
    }

    public void SetIsFilled(bool value)
    {
        this.isFilled = value;
    }

    public PathFigure Duplicate()
    {
        bool copyAnnotations = true;
        // The duplicate goes into this figure's own context.
        return (PathFigure)__n4e0370979fa1b01ea8f18545(copyAnnotations, this.felz);
    }

    internal override XpsCopySource CreateCopy(bool copyAnnotations, XpsContext xpsDocument)
    {
        femg();
        PathFigure result = new PathFigure(xpsDocument);
        // The flags are copied before the segments are copied through ddzs.
        result.CopyFields(this);
        result.ddzs(this);
        return result;
    }

    internal override void CopyFields(XpsCopySource an)
    {
        PathFigure other = (PathFigure)an;
        // All four flags and the start point are copied by value.
        this.isClosed = other.isClosed;
        this.startPoint = other.startPoint;
        this.isFilled = other.isFilled;
        this.isStroked = other.isStroked;
    }
}
