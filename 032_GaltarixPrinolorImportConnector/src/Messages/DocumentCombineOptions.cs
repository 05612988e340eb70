
namespace Galtarix.PRINOLOR.ImportConnector.Messages
{
    public class DocumentCombineOptions
    {
        /// <summary>
        /// Specifies the destination type
        /// </summary>
        public CombineOptionsCombineTo combineTo { get; set; }

        ///<summary>
        /// Defines various options for formatting a document or what is in the document
        ///</summary>
        public ConversionDetails conversionDetails { get; set; }

        /// <summary>
        /// The amount of time in seconds to wait for operation to succeed
        /// </summary>
        public int WaitTimeSec { get; set; }

        /// <summary>
        /// The defaults are PDF output, a 120-second wait, and empty conversion details.
        /// </summary>
        public DocumentCombineOptions()
        {          
            WaitTimeSec = 120;
            conversionDetails = new ConversionDetails();
            combineTo = CombineOptionsCombineTo.PDF;
        }   

    }


   
}
