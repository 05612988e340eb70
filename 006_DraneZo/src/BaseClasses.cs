/*
 * Declares abstract bases that do no work themselves. Each one names one or two operations for
 * subclasses to supply: writing text, rendering to an OutputWriter, giving point and bounds
 * arrays, giving a transform matrix, or returning a resource set.
 */
using System.IO;

internal abstract class TextWritableBase
{
    public abstract void WriteTo(TextWriter writer);
}

internal abstract class RendererBase
{
    internal abstract void Render(OutputWriter writer, bool flag);
}

internal abstract class NamedRendererBase : RendererBase
{
    internal abstract string GetName();
}

internal abstract class MatrixProviderBase : ShapeBase
{
    public abstract float[] GetPoints();
    public abstract float[] GetBounds();
}

internal abstract class TransformProviderBase
{
    internal abstract System.Drawing.Drawing2D.Matrix GetTransform();
}

internal abstract class ResourceHostBase : ResourceNodeBase, IResourceNode, IGroupNode, IResourceOwner
{
    public abstract DraneZo.Resources GetResources();
}
