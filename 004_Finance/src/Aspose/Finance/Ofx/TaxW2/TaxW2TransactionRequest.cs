using System;
using System.Xml;

namespace Aspose.Finance.Ofx.TaxW2
{
   /// <summary>
   /// A transaction request for TaxW2.
   /// </summary>
   public class TaxW2TransactionRequest : AbstractTransactionRequest
   {
      private TaxW2Request _TaxW2Request;

      #region Constructor - Default

      /// <summary>
      /// TaxW2TransactionRequest constructor.
      /// </summary>
      public TaxW2TransactionRequest()
      {
      }

      #endregion Constructor - Default
      #region Constructor - XmlNode

      /// <summary>
      /// Constructor used for parsing.
      /// </summary>
      /// <param name="xmlNode">XML node to parse.</param>
      internal TaxW2TransactionRequest( XmlNode xmlNode )
         : base(xmlNode) 
      {
         // If more than one TAXW2RQ child is present, the last one wins; earlier ones are parsed
         // and then dropped.
         foreach( XmlNode child in xmlNode.ChildNodes )
         {
            if( child.LocalName.Equals( Tokens.TAXW2RQ ) )
            {
               _TaxW2Request = new TaxW2Request( child );
            }
         }
      }

      #endregion Constructor - XmlNode
      #region Properties

      /// <summary>
      /// The TaxW2 request.
      /// </summary>
      public TaxW2Request TaxW2Request
      {
         get{ return ( _TaxW2Request ); }
         set{ _TaxW2Request = value; }
      }

      #endregion Properties
      #region ToOfx

      /// <summary>
      /// Converts the object to an OFX string.
      /// </summary>
      /// <param name="writer">XmlTextWriter for output.</param>
      /// <param name="tagName">Tag name for the element.</param>
      internal void WriteTaxW2TransactionRequest( XmlTextWriter writer, String tagName )
      {
         writer.WriteStartElement( tagName );
         // Base-class fields must be written before the nested request so they precede it inside
         // the element.
         WriteXml( writer );

         // A null request yields an element holding only the base-class fields.
         if( _TaxW2Request != null )
         {
            _TaxW2Request.WriteTaxW2Request( writer, Tokens.TAXW2RQ );
         }

         writer.WriteEndElement();
      }

      #endregion ToOfx
   }
}
