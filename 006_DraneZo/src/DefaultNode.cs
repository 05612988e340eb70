/*
 * A ReportElement that names itself "Xml". Ending emission calls LoadBindings with the element
 * itself, while EmitBegin and the other LayoutNode6 override have empty bodies and do nothing.
 */
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Serialization;

/// <summary>
/// Implementation of Xml serializer.
/// </summary>
internal sealed class DefaultNode : ReportElement
{
    #region Methods of ReportElement

    public override string ElementName()
    {
        return "Xml";
    }

    public override void EmitEnd()
    {
        LoadBindings(this);
    }

    public override void __n50b323796cabb963a867b9cc(LayoutNode6 serType)
    {
    }
    public override void EmitBegin(LayoutNode6 serType)
    {
    }
    #endregion
}
