namespace GalnoRas.Conversion.Fluent
{
    /// <summary>
    /// The interface for performing conversion and handling completion.
    /// </summary>
    public interface IConversionCompleted
    {
        /// <summary>
        /// Specifies a callback to handle conversion completion. 
        /// Returned target format stream as an input.
        /// </summary>
        IConversionConvertOrCompress OnConversionCompleted(System.Action<ConvertedContext> convertedFileStream);
    }
}
