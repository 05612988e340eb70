using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Tax1099
{
   /// <summary>
   /// Represents the 1099 transaction request.
   /// </summary>
   public class Tax1099TransactionRequest : AbstractTransactionRequest
   {
      private Tax1099Request _Tax1099Request;

      /// <summary>
      /// Tax1099TransactionRequest constructor.
      /// </summary>
      public Tax1099TransactionRequest()
      {
      }

      #region Constructor - XmlNode

      /// <summary>
      /// Constructor used for parsing.
      /// </summary>
      /// <param name="xmlNode">XML node to parse.</param>
      internal Tax1099TransactionRequest(XmlNode xmlNode)
         : base(xmlNode)
      {
         // If more than one TAX1099RQ child is present, the last one wins; earlier ones are parsed
         // and then dropped.
         foreach (XmlNode child in xmlNode.ChildNodes)
         {
            if (child.LocalName.Equals(Tokens.TAX1099RQ))
            {
               _Tax1099Request = new Tax1099Request(child);
            }
         }
      }

      #endregion Constructor - XmlNode

      #region Properties

      /// <summary>
      /// The 1099 request.
      /// </summary>
      public Tax1099Request Tax1099Request
      {
         get{ return (_Tax1099Request); }
         set{ _Tax1099Request = value; }
      }

      #endregion Properties
      #region ToOfx

      /// <summary>
      /// Converts the object to an OFX string.
      /// </summary>
      /// <param name="writer">XmlTextWriter for output.</param>
      /// <param name="tagName">Tag name for the element.</param>
      internal void WriteTransactionRequest(XmlTextWriter writer, String tagName)
      {
         writer.WriteStartElement(tagName);
         // Base-class fields must be written before the nested request so they precede it inside
         // the element.
         WriteXml(writer);

         // A null request yields an element holding only the base-class fields.
         if (_Tax1099Request != null)
         {
            _Tax1099Request.WriteRequest(writer, Tokens.TAX1099RQ);
         }

         writer.WriteEndElement();
      }

      #endregion ToOfx
   }
}
