/*
 * Configuration node read from XML that draws a path on a styled element. ReadXml lets a matcher
 * read the listed child elements before the base class reads the node. Draw then uses the children
 * found there: a VersionSetting can supply the stroke color and a HatchPainter can add a hatch.
 * Draw also respects the node's visibility and an attribute rule that can suppress drawing.
 */
using System.Drawing;
using System.Xml;

internal sealed class LayerElement : ContainerNode2
{
    private EnumNameParser.ElementVisibility visibility;

    internal override void ReadXml(XmlContext context, XmlNode node)
    {
        // The matcher reads children against these names before base.ReadXml runs.
        XmlChildMatcher matcher = new XmlChildMatcher(new string[]
        {
            DefaultDescriptor6.GetDefaultName(),
            HatchPainter.GetDisplayName(),
            NamedDescriptor.GetDisplayName(),
            OperatorNameSource.GetName16(),
            DescriptorProvider4.GetTypeName()
        }, this);
        matcher.ReadChildren(context, node, this);
        base.ReadXml(context, node);
    }

    internal override ConfigNode ParentNode()
    {
        // Returns a new, empty LayerElement rather than an existing node.
        return new LayerElement();
    }

    internal static string GetTypeName()
    {
        return StringDecoder2.GetString(1580674877);
    }

    internal override string GetElementName()
    {
        return GetTypeName();
    }

    internal void Draw(StyledElement3 element, PointF location, SizeF size, GraphicsPath2 path, ColorValue9 color)
    {
        // Drawing goes ahead only when the node's own visibility is Visible or Inactive.
        if (visibility != EnumNameParser.ElementVisibility.Visible && visibility != EnumNameParser.ElementVisibility.Inactive)
        {
            return;
        }
        AttributeRule rule = FindItem(StringDecoder2.GetString(1581033310));
        if (rule != null)
        {
            EnumNameParser.ElementVisibility ruleVisibility = (EnumNameParser.ElementVisibility)rule.GetEnumValue();
            // The attribute rule can still stop drawing: Hidden or Inactive from the rule returns,
            // so Inactive is allowed on the node but not on the rule.
            if (ruleVisibility == EnumNameParser.ElementVisibility.Hidden || ruleVisibility == EnumNameParser.ElementVisibility.Inactive)
            {
                return;
            }
        }
        VersionSetting setting = FindChild(VersionSetting.DefaultName()) as VersionSetting;
        // The setting's color is used only when its flag is on; otherwise the passed color sets
        // the stroke, or white when that color is null.
        if (setting != null && setting.ReadFlag())
        {
            path.SetStrokePaint(new SolidFillBrush(setting.ReadVersion()));
        }
        else
        {
            path.SetStrokePaint(color != null ? new SolidFillBrush(color) : new SolidFillBrush(ColorValue9.White));
        }
        // The path is added with its stroke already set, and any hatch is applied afterwards using
        // the same location, size and path.
        element.AddChild(path);
        HatchPainter painter = FindChild(HatchPainter.GetDisplayName()) as HatchPainter;
        if (painter != null)
        {
            painter.DrawHatch(element, location, size, path);
        }
    }

    internal override string[] GetChildNames()
    {
        return new string[] { VersionSetting.DefaultName(), CharacterTable.GetDisplayName() };
    }
}
