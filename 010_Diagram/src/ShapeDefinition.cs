using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

/// <summary>
/// Represents the rendering context for drawing
/// </summary>
internal sealed class ShapeDefinition
{
    /// <summary>
    /// The world transform
    /// </summary>
    private Matrix transform;

    /// <summary>
    /// The drawn image
    /// </summary>
    private EmbeddedImage shape;

    /// <summary>
    /// The draw stamp
    /// </summary>
    private long stamp;

    public ShapeDefinition()
    {
    }

    /// <summary>
    /// Gets the world transform
    /// </summary>
    public Matrix GetTransform()
    {
        return this.transform;
    }

    /// <summary>
    /// Sets the world transform
    /// </summary>
    public void SetTransform(Matrix value)
    {
        this.transform = value;
    }

    /// <summary>
    /// Gets the drawn image
    /// </summary>
    public EmbeddedImage GetShape()
    {
        return this.shape;
    }

    /// <summary>
    /// Sets the drawn image
    /// </summary>
    public void SetShape(EmbeddedImage value)
    {
        this.shape = value;
    }

    /// <summary>
    /// Gets the draw stamp
    /// </summary>
    public long GetStamp()
    {
        return this.stamp;
    }

    /// <summary>
    /// Sets the draw stamp
    /// </summary>
    public void SetStamp(long value)
    {
        this.stamp = value;
    }

    /// <summary>
    /// Gets a shapes cache key
    /// </summary>
    public string ComputeKey()
    {
        // The shape and the transform must both be set first, or this line or the Elements read
        // throws NullReferenceException.
        PointF offset = this.GetShape().GetLocation();
        SizeF scale = this.GetShape().GetSize();
        // Elements yields the six entries of the 2D matrix, so an identity transform appends 1, 0,
        // 0, 1, 0, 0.
        float[] matrix = this.transform.Elements;
        StringBuilder params_val = new StringBuilder();
        // Floats are appended each followed by ';' and in the current culture's number format, so the
        // key depends on the thread culture.
        params_val.Append(offset.X).Append(';');
        params_val.Append(offset.Y).Append(';');
        params_val.Append(scale.Width).Append(';');
        params_val.Append(scale.Height).Append(';');
        for (int i = 0; i < matrix.Length; i++)
        {
            params_val.Append(matrix[i]).Append(';');
        }

        // string.GetHashCode is not guaranteed to match between runtimes or platforms, so these
        // keys are not meant for storage.
        return Md5Hasher.ToHexString(this.GetShape().GetImageData()) + params_val.ToString().GetHashCode();
    }
}
