using GalnoRas.Metadata.Common;


namespace GalnoRas.Metadata.Formats.Document;

/// <summary>
/// Represents Microsoft PowerPoint document properties summary information
/// metadata package.
/// </summary>
public class PresentationTypePackage : FileTypePackage
{
    internal PresentationTypePackage(string typeName, PresentationFormat presentationFormat, string extension) :
        base(FileFormat.Presentation, typeName, extension)
    {
        // Stored as an int. The getter casts it back and reads 0 when nothing is stored.
        SetPresentationFormat(presentationFormat);
    }
 
    /// <summary>
    /// Gets the presentation format of the document.
    /// </summary>
    public PresentationFormat PresentationFormat => (PresentationFormat)GetValue(StringTable.GetTagName(-510285432)).ToStruct<int>(0);
 
    /// <summary>
    /// Private, so the format is fixed when the package is built.
    /// </summary>
    private void SetPresentationFormat(PresentationFormat value)
    {
        SetValue(StringTable.GetTagName(-510285432), (int)value);
    }
}
