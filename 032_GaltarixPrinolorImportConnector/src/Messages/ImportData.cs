/*
 * String constants naming the levels of an import: message, message body, attachment and page
 * list.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Messages
{
        public class ImportData
        {
            public const string MESSAGE = "MESSAGE";
            public const string MESSAGE_BODY = "MESSAGE BODY";
            public const string ATTACHMENT = "ATTACHMENT";
            public const string PAGE_LIST = "PAGE LIST";
        }
    
}
