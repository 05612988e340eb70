/*
 * Base for XML document elements that carry an opacity from 0 to 1, plus factories that build the
 * concrete element for an XML node. LoadFromXml takes the opacity attribute without checking its
 * range; SetOpacity and ApplyCurrentOpacity do the check. Create turns a non-empty attribute into
 * a Brush3 color. Otherwise it detaches the node's single child element and picks the subclass by
 * that element's name.
 */
using System;
using System.Xml;

internal abstract class OpacityElement : DocumentNode2
{
    /// <summary>
    /// Defaults to 1, the same fallback that LoadFromXml uses.
    /// </summary>
    private float opacity = 1f;

    internal OpacityElement(DocumentContext4 context)
        : base(context)
    {
    }

    internal override void LoadFromXml(XmlElement element)
    {
        opacity = XpsParsingHelpers.GetSingleAttribute(element, StringTable5.Lookup(-844220802), 1f, false);
    }

    public float GetOpacity()
    {
        return opacity;
    }

    public void SetOpacity(float value)
    {
        ValidateOpacity(value);
        opacity = value;
    }

    internal virtual void ApplyCurrentOpacity()
    {
        ValidateOpacity(GetOpacity());
    }

    private void ValidateOpacity(float value)
    {
        if (value < 0f || value > 1f)
        {
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844206769), StringTable5.Lookup(-844220802), value));
        }
    }

    internal override void CopyFrom(DocumentNode2 source)
    {
        // A source that is not an OpacityElement throws InvalidCastException.
        OpacityElement other = (OpacityElement)source;
        opacity = other.opacity;
    }

    internal static OpacityElement Create(XmlNode node, DocumentContext4 context)
    {
        if (node is XmlAttribute && !string.IsNullOrEmpty(node.Value))
        {
            return new Brush3(context, ColorValue3.Parse(context, node.Value));
        }

        // Exactly one child is required. Zero children or more than one throw, with the node and
        // parent names in the message.
        if (node.ChildNodes.Count == 0 || node.ChildNodes.Count > 1)
        {
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844220612), node.Name, node.ParentNode.Name));
        }

        XmlElement xmlElement = (XmlElement)node.ChildNodes[0];
        // The child is removed from the source document before it is parsed. The following call
        // then resolves to the XmlElement overload, not back to this one.
        node.RemoveChild(xmlElement);
        return Create(xmlElement, context);
    }

    internal static OpacityElement Create(XmlElement element, DocumentContext4 context)
    {
        string name = element.Name;
        if (!(name == StringTable5.Lookup(-845081958)))
        {
            if (!(name == StringTable5.Lookup(-845082097)))
            {
                if (!(name == StringTable5.Lookup(-845079824)))
                {
                    if (!(name == StringTable5.Lookup(-845081932)))
                    {
                        if (name == StringTable5.Lookup(-844220419))
                        {
                            return new CurveSegment2(element, context);
                        }
                    }
                    else
                    {
                        return new ElementNodeC(element, context);
                    }
                }
                else
                {
                    return new BoundedGroup(element, context);
                }
            }
            else
            {
                return new ElementNodeA(element, context);
            }
        }
        else
        {
            return new Brush3(element, context);
        }

        // Any element name not matched above returns null.
        return null;
    }
}
