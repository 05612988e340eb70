namespace GalnoRas.Conversion.Fluent
{
    /// <summary>
    /// The interface for performing conversion and handling page-completed events.
    /// </summary>
    public interface IConversionByPageCompleted
    {
        /// <summary>
        /// Specifies a callback to handle conversion completion. 
        /// Returned target format stream as an input.
        /// </summary>
        IConversionConvertOrCompress OnConversionCompleted(System.Action<ConvertedPageContext> convertedPageStream);
    }
}
