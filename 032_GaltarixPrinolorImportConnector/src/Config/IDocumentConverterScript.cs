using Galtarix.PRINOLOR.ImportConnector.Scripting;
using Galtarix.PRINOLOR.ImportConnector.Messages;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// Conversion hook for scripts. Rerouting comes from IReRouteScript, so the script decides
    /// where converted messages go. Only the ConversionResult the method returns is passed back.
    /// The outcome of any extra converter call is lost unless the script returns it or reroutes the
    /// message itself.
    /// </summary>
    public interface IDocumentConverterScript : IReRouteScript
    {
        /// <summary>
        /// Perform conversion
        /// It is up to the user of this interface to decide what to do with the converted message
        /// e.g. reroute message to a destination called "Destination", and call the converter again with the outcome of the first
        /// call, when message contains xml data with result == "Result-1";
        /// Simple example. for more and more complex example look at the text mail split vxt.
        /// </summary>
        /// <example>
        /// public ConversionResult DocumentConverter(Message message, IDocumentConverter converter)
        ///{
        ///    ConversionResult result = converter(message, null);
        ///    if (message.m_messageType == "text/xml")
        ///    {
        ///        XmlDocument xmlMessage = new XmlDocument();
        ///        xmlMessage.LoadXml(message.GetMessageAsString());
        ///        XmlNode nd = xmlMessage.SelectSingleNode("/AudioConversionMessage/result");
        ///        if (nd != null && nd.InnerText == "Result-1")
        ///        {
        ///            ConversionResult action2Result = converter(message, null);    
        ///            ReRouteMessage(message, "Destination");
        ///        }
        ///    }
        ///    return ConversionResult.NONE; // won't work because DocumentConverter will not be called with the ConversionResult corresponding to the Result-1 scripting action message.@
        ///}
        /// </example>
        /// <param name="message"></param>
        /// <param name="converter"></param>
        /// <returns></returns>
        ConversionResult DocumentConverter(Message message, IDocumentConverter converter);
    }
}
