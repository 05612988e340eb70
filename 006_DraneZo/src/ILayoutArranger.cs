/*
 * Arranges a source bsn into a target bsn using aacn options at a PointF location and a SizeF
 * size.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Xml.Schema;

internal interface ILayoutArranger
{
    void Arrange(bsn source, bsn target, aacn options, PointF location, SizeF size);
}
