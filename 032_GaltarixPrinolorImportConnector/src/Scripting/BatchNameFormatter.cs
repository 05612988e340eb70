/*
 * Builds a batch name by putting a literal "{Sequence Number}" placeholder in front of the first
 * message's recipient field.
 */
using System;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using System.Xml.Serialization;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.ACFaxShare;
using System.Web.Services;
using System.Media;
using System.CodeDom.Compiler;
using System.CodeDom;
using Microsoft.CSharp;
using System.Reflection.Emit;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector.Scripting
{
    public class BatchNameFormatter : IBatchNameFormatter
    {

        public string GetBatchName(ReadonlyMessage[] msg)
        {                   

            // Only msg[0] is read, so an empty array throws. The field number comes from the brand
            // provider; a recipient "Sales" gives "{Sequence Number}Sales".
            String subject = msg[0].Fields[BrandProviderRegistry.Instance().MESSAGE_RECIPIENT_FIELD_NUMBER];
            
            //Add a placeholder for the file sequence number.
            return "{Sequence Number}" + subject;
        }

    }



    
}
