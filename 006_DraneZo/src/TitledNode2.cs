/*
 * Represents a report element whose only work is binding itself when its end is emitted; its begin
 * and node hooks do nothing.
 */
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using DraneZo;
using DraneZo.Text;
using DraneZo.Facades;

internal sealed class TitledNode2 : ReportElement
{
    public override string ElementName()
    {
        return StringDecoder2.GetString(1580671521);
    }

    public override void EmitEnd()
    {
        // Loading bindings for this element is the only action at the end; nothing is written at
        // begin.
        LoadBindings(this);
    }
    public override void __n50b323796cabb963a867b9cc(LayoutNode6 node)
    {
    }
    public override void EmitBegin(LayoutNode6 node)
    {
    }
}
