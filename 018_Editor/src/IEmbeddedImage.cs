using GalnoRas.Editor.HtmlCss.Resources.Images;

/// <summary>
/// Represents an image embedded into the markup.
/// </summary>
internal interface IEmbeddedImage : IImage
{
    /// <summary>
    /// Redeclared so the serialized form of the embedded image is an explicit part of the contract.
    /// </summary>
    string ToString();
}
