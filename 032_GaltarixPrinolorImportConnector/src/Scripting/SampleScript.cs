/*
 * Minimal IDocumentScript whose BeforeDocumentImport does nothing, leaving the fields, message
 * body and attachments unchanged.
 */
using System.Collections.Generic;
using Galtarix.PRINOLOR.ImportConnector.Messages;

namespace Galtarix.PRINOLOR.ImportConnector.Scripting
{
    public class SampleScript : IDocumentScript
    {
        


        public void BeforeDocumentImport(IDictionary<string, string> indexFields, IDictionary<string, string> batchFields, List<Attachment> messageBody, List<Attachment> attachments)
        {
        }//BeforeDocumentImport

    }
}
