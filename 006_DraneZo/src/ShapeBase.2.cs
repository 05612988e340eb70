/*
 * Builds a shape by asking PdfObjectFactory for one in the document's registry and passing the
 * result to InitializeShape.
 */
using System.Runtime;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Dynamic;


internal abstract class ShapeBase : GeometryBase
{
    protected ShapeBase(IDocumentCore a, LayerRef b, IChildCollectionHolder c, int d, int e, int f, double[] g, IVector h, byte[] i, RenderOptions2 j)
    {
        // The factory takes h before g, so the order differs from the constructor's parameters. It
        // also fills shapeHandle through the out argument during this call.
        InitializeShape(PdfObjectFactory.CreateShape(a.GetDocumentContext().GetRegistry(), b, c, d, e, f, h, g, i, j, out shapeHandle));
    }
}
