using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Build source for saving into gzip file format
/// </summary>
internal sealed class GzipConverterFactory : DocumentProducer
{ 
    /// <summary>
    /// Which gzip file types can be build from
    /// </summary>
    public static readonly IEnumerable<FileType> CanBuild = new FileType[]
                                                                {
                                                                    CompressionFileType.Gzip, 
                                                                    CompressionFileType.Gz
                                                                };
                                                                
    /// <summary>
    /// Inherited member documentation
    /// </summary>
    public override IDocument Build() 
    { 
        // Each build returns a new empty gzip wrapper to be filled by the converter.
        return new GzipArchiveWrapper();
    }
}
