using System;
using System.Collections.Generic;
using System.Xml;
using Aspose.Finance.Ofx.Tax1099;

namespace Aspose.Finance.Ofx
{
   /// <summary>
   /// Represents the response message set for 1099 version 1.0.
   /// </summary>
   public class Tax1099ResponseMessageSetV1 : AbstractResponseMessageSet
   {
      private List<Tax1099TransactionResponse> _1099TransactionResponses;

      #region Constructor - Default

      /// <summary>
      /// Tax1099ResponseMessageSetV1 constructor.
      /// </summary>
      public Tax1099ResponseMessageSetV1()
      {
      }

      #endregion Constructor - Default
      #region Constructor - XmlNode

      /// <summary>
      /// Constructor used for parsing.
      /// </summary>
      /// <param name="xmlNode">Parent xmlNode to parse.</param>
      internal Tax1099ResponseMessageSetV1(XmlNode xmlNode)
      {
         // Each TAX1099TRNRS child becomes one list entry, in document order; other children are
         // ignored.
         foreach( XmlNode child in xmlNode.ChildNodes )
         {
            if( child.LocalName.Equals( Tokens.TAX1099TRNRS ) )
            {
               // Goes through the property so the list is created on first use.
               Tax1099TransactionResponses.Add( new Tax1099TransactionResponse( child ) );
            }
         }
      }

      #endregion Constructor - XmlNode

      #region Properties

      /// <summary>
      /// The list of 1099 transaction responses.
      /// </summary>
      public List<Tax1099TransactionResponse> Tax1099TransactionResponses
      {
         get
         {
            // Lazy creation means the getter never returns null, though the setter can still store
            // null.
            if( _1099TransactionResponses == null )
            {
               _1099TransactionResponses = new List<Tax1099TransactionResponse>();
            }

            return ( _1099TransactionResponses );
         }
         set
         {
            _1099TransactionResponses = value;
         }
      }

      #endregion Properties
      #region ToOfx

      /// <summary>
      /// Converts the object to an OFX string.
      /// </summary>
      /// <param name="writer">Output stream.</param>
      /// <param name="tagName">Tag name for the element.</param>
      internal void WriteTransactionResponses( XmlTextWriter writer, String tagName )
      {
         writer.WriteStartElement( tagName );

         // A null or empty list still writes an empty wrapper element.
         if( _1099TransactionResponses != null && _1099TransactionResponses.Count > 0 )
         {
            foreach( Tax1099TransactionResponse trnRs in _1099TransactionResponses )
            {
               trnRs.WriteTransactionResponse( writer, Tokens.TAX1099TRNRS );
            }
         }

         writer.WriteEndElement();
      }

      #endregion ToOfx
   }
}
