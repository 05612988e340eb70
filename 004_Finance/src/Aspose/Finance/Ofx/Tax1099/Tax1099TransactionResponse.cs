using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Tax1099
{
   /// <summary>
   /// Represents the 1099 transaction response.
   /// </summary>
   public class Tax1099TransactionResponse : AbstractTransactionResponse
   {
      private Tax1099Response _Tax1099Response;

      /// <summary>
      /// Tax1099TransactionResponse constructor.
      /// </summary>
      public Tax1099TransactionResponse()
      {
      }

      #region Constructor - XmlNode

      /// <summary>
      /// Constructor used for parsing.
      /// </summary>
      /// <param name="xmlNode">XML node to parse.</param>
      internal Tax1099TransactionResponse(XmlNode xmlNode)
         : base(xmlNode)
      {
         // If more than one TAX1099RS child is present, the last one wins; earlier ones are parsed
         // and then dropped.
         foreach (XmlNode child in xmlNode.ChildNodes)
         {
            if (child.LocalName.Equals(Tokens.TAX1099RS))
            {
               _Tax1099Response = new Tax1099Response(child);
            }
         }
      }

      #endregion Constructor - XmlNode

      #region Properties

      /// <summary>
      /// The 1099 response.
      /// </summary>
      public Tax1099Response Tax1099Response
      {
         get{ return (_Tax1099Response); }
         set{ _Tax1099Response = value; }
      }

      #endregion Properties
      #region ToOfx

      /// <summary>
      /// Converts the object to an OFX string.
      /// </summary>
      /// <param name="writer">XmlTextWriter for output.</param>
      /// <param name="tagName">Tag name for the element.</param>
      internal void WriteTransactionResponse(XmlTextWriter writer, String tagName)
      {
         writer.WriteStartElement(tagName);
         // Base-class fields must be written before the nested response so they precede it inside
         // the element.
         WriteXml(writer);

         // A null response yields an element holding only the base-class fields.
         if (_Tax1099Response != null)
         {
            _Tax1099Response.WriteResponse(writer, Tokens.TAX1099RS);
         }

         writer.WriteEndElement();
      }

      #endregion ToOfx
   }
}
