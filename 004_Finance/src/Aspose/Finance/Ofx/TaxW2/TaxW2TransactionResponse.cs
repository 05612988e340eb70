using System;
using System.Xml;

namespace Aspose.Finance.Ofx.TaxW2
{
   /// <summary>
   /// A transaction response for TaxW2.
   /// </summary>
   public class TaxW2TransactionResponse : AbstractTransactionResponse
   {
      private TaxW2Response _TaxW2Response;

      #region Constructor - Default

      /// <summary>
      /// TaxW2TransactionResponse constructor.
      /// </summary>
      public TaxW2TransactionResponse()
      {
      }

      #endregion Constructor - Default
      #region Constructor - XmlNode

      /// <summary>
      /// Constructor used for parsing.
      /// </summary>
      /// <param name="xmlNode">XML node to parse.</param>
      internal TaxW2TransactionResponse( XmlNode xmlNode )
         : base(xmlNode) 
      {
         // If more than one TAXW2RS child is present, the last one wins; earlier ones are parsed
         // and then dropped.
         foreach( XmlNode child in xmlNode.ChildNodes )
         {
            if( child.LocalName.Equals( Tokens.TAXW2RS ) )
            {
               _TaxW2Response = new TaxW2Response( child );
            }
         }
      }

      #endregion Constructor - XmlNode
      #region Properties

      /// <summary>
      /// The TaxW2 response.
      /// </summary>
      public TaxW2Response TaxW2Response
      {
         get{ return ( _TaxW2Response ); }
         set{ _TaxW2Response = value; }
      }

      #endregion Properties
      #region ToOfx

      /// <summary>
      /// Converts the object to an OFX string.
      /// </summary>
      /// <param name="writer">XmlTextWriter for output.</param>
      /// <param name="tagName">Tag name for the element.</param>
      internal void WriteTaxW2TransactionResponse( XmlTextWriter writer, String tagName )
      {
         writer.WriteStartElement( tagName );
         // Base-class fields must be written before the nested response so they precede it inside
         // the element.
         WriteXml( writer );

         // A null response yields an element holding only the base-class fields.
         if( _TaxW2Response != null )
         {
            _TaxW2Response.WriteTaxW2Response( writer, Tokens.TAXW2RS );
         }

         writer.WriteEndElement();
      }

      #endregion ToOfx
   }
}
