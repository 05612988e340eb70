using System;

/// <summary>
/// Solid paint. This class cannot be inherited.
/// Implements the <see cref="IShaderSupport" />
/// Implements the <see cref="IPaint" />
/// </summary>
/// <seealso cref="IShaderSupport" />
/// <seealso cref="IPaint" />
internal sealed class SolidPaint : IShaderSupport, IPaint, System.IDisposable
{
    /// <summary>
    /// The source name
    /// </summary>
    private string sourceName = null;

    /// <summary>
    /// Initializes a new instance of the <see cref="SolidPaint"/> class.
    /// </summary>
    /// <param name="color">The color.</param>
    public SolidPaint(string color)
    {
        // The color string is kept as given, and it is what GetValue returns.
        this.SetSourceName(color);
    }

    /// <summary>
    /// Gets the source name.
    /// </summary>
    /// <returns>System.String.</returns>
    internal string GetSourceName()
    {
        return this.sourceName;
    }

    /// <summary>
    /// Sets the source name.
    /// </summary>
    /// <param name="value">The value.</param>
    private void SetSourceName(string value)
    {
        this.sourceName = value;
    }

    /// <summary>
    /// Gets the type.
    /// </summary>
    /// <value>The type.</value>
    public FillKind Type
    {
        get { return FillKind.Solid; }
    }

    /// <summary>
    /// Gets a value indicating whether this paint supports shaders.
    /// </summary>
    /// <value><c>true</c> if supported; otherwise, <c>false</c>.</value>
    public bool SupportsShader
    {
        // A solid fill never supports a shader.
        get { return false; }
    }

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose()
    {
    }

    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <returns>System.Object.</returns>
    public object GetValue()
    {
        return this.GetSourceName();
    }
}
