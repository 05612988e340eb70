using System.IO;

/// <summary>
/// Passes a stream transformation on to a <see cref="StreamTransformer2"/>.
/// </summary>
internal sealed class StreamProcessor : DiagramExporterBase, IStreamTransformer
{
    /// <summary>
    /// Transforms the given stream.
    /// </summary>
    /// <param name="input">The stream to transform.</param>
    /// <param name="options">The transformation options.</param>
    /// <returns>The transformed stream.</returns>
    public Stream Transform(Stream input, TransformOptions options)
    {
        // A fresh transformer is created on every call, so no state carries over between
        // transforms.
        StreamTransformer2 transformer = new StreamTransformer2();
        return transformer.__n86cb7826724987db6b596724(input, options);
    }
}
