using System;
using System.Collections.Generic;
using System.Xml;
using Aspose.Finance.Ofx.Tax1099;

namespace Aspose.Finance.Ofx
{
   /// <summary>
   /// Represents the request message set for 1099 version 1.0.
   /// </summary>
   public class Tax1099RequestMessageSetV1 : AbstractRequestMessageSet
   {
      private List<Tax1099TransactionRequest> _1099TransactionRequests;

      #region Constructor - Default

      /// <summary>
      /// Tax1099RequestMessageSetV1 constructor.
      /// </summary>
      public Tax1099RequestMessageSetV1()
      {
      }

      #endregion Constructor - Default
      #region Constructor - XmlNode

      /// <summary>
      /// Constructor used for parsing.
      /// </summary>
      /// <param name="xmlNode">Parent xmlNode to parse.</param>
      internal Tax1099RequestMessageSetV1(XmlNode xmlNode)
      {
         // Each TAX1099TRNRQ child becomes one list entry, in document order; other children are
         // ignored.
         foreach( XmlNode child in xmlNode.ChildNodes )
         {
            if( child.LocalName.Equals( Tokens.TAX1099TRNRQ ) )
            {
               // Goes through the property so the list is created on first use.
               Tax1099TransactionRequests.Add( new Tax1099TransactionRequest( child ) );
            }
         }
      }

      #endregion Constructor - XmlNode

      #region Properties

      /// <summary>
      /// The list of 1099 transaction requests.
      /// </summary>
      public List<Tax1099TransactionRequest> Tax1099TransactionRequests
      {
         get
         {
            // Lazy creation means the getter never returns null, though the setter can still store
            // null.
            if( _1099TransactionRequests == null )
            {
               _1099TransactionRequests = new List<Tax1099TransactionRequest>();
            }

            return ( _1099TransactionRequests );
         }
         set
         {
            _1099TransactionRequests = value;
         }
      }

      #endregion Properties
      #region ToOfx

      /// <summary>
      /// Converts the object to an OFX string.
      /// </summary>
      /// <param name="writer">Output stream.</param>
      /// <param name="tagName">Tag name for the element.</param>
      internal void WriteTransactionRequests( XmlTextWriter writer, String tagName )
      {
         writer.WriteStartElement( tagName );

         // A null or empty list still writes an empty wrapper element.
         if( _1099TransactionRequests != null && _1099TransactionRequests.Count > 0 )
         {
            foreach( Tax1099TransactionRequest trnRq in _1099TransactionRequests )
            {
               trnRq.WriteTransactionRequest( writer, Tokens.TAX1099TRNRQ );
            }
         }

         writer.WriteEndElement();
      }

      #endregion ToOfx
   }
}
