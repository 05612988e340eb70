using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.TaxW2
{
   /// <summary>
   /// This aggregate represents TaxW2 Response Message.
   /// </summary>
   public class TaxW2Response
   {
      private string _SSN;
      private List<AbstractTaxW2> _TAXW2s;

      #region Constructor - Default

      /// <summary>
      /// TaxW2Response constructor.
      /// </summary>
      public TaxW2Response() {}

      #endregion Constructor - Default
      #region Constructor - XmlNode

      /// <summary>
      /// TaxW2Response constructor used for parsing.
      /// </summary>
      /// <param name="xmlNode">XML node to parse.</param>
      internal TaxW2Response( XmlNode xmlNode )
      {
         // The element name decides the type: TAXW2DOM becomes TaxW2_V100 and TAXW2 becomes
         // TaxW2_V200, with mixed lists kept in document order.
         foreach( XmlNode child in xmlNode.ChildNodes )
         {
            if( child.LocalName.Equals( Tokens.SSN ) )
            {
               this._SSN = child.InnerText;
            }
            else if( child.LocalName.Equals( Tokens.TAXW2DOM ) )
            {
                TAXW2s.Add( new TaxW2_V100( child ) );
            }
            else if( child.LocalName.Equals( Tokens.TAXW2 ) )
            {
                TAXW2s.Add( new TaxW2_V200( child ) );
            }
         }
      }

      #endregion Constructor - XmlNode

      #region Properties

      /// <summary>
      /// SSN.
      /// </summary>
      public string SSN
      {
         get{ return ( _SSN ); }
         set{ _SSN = value; }
      }

      /// <summary>
      /// Tax TAXW2 version_100 and version_200.
      /// </summary>
      public List<AbstractTaxW2> TAXW2s
      {
         get
         { 
             // Lazy creation means the getter never returns null, though the setter can still
             // store null.
             if( _TAXW2s == null )
             {
                _TAXW2s = new List<AbstractTaxW2>();
             }
            return( _TAXW2s ); 
         }
         set{ _TAXW2s = value; }
      }

      #endregion Properties
      #region ToOfx

      /// <summary>
      /// Converts the object to an OFX string.
      /// </summary>
      /// <param name="writer">Output stream.</param>
      /// <param name="tagName">Tag name for the element.</param>
      internal void WriteTaxW2Response( XmlTextWriter writer, String tagName )
      {
         writer.WriteStartElement( tagName );
         if( _SSN != null )
         {
            writer.WriteElementString( Tokens.SSN, _SSN );
         }
         if( _TAXW2s != null && _TAXW2s.Count > 0 )
         {
            foreach( AbstractTaxW2 taxW2_ in _TAXW2s )
            {
               // The tag is picked from the runtime type so each version writes back under the
               // element it was read from. Any other AbstractTaxW2 subclass is silently skipped.
               if( taxW2_ is TaxW2_V100 )
               {
                  (taxW2_ as TaxW2_V100).WriteV100Xml( writer, Tokens.TAXW2DOM );
               }
               else if( taxW2_ is TaxW2_V200 )
               {
                  (taxW2_ as TaxW2_V200).WriteV200Xml( writer, Tokens.TAXW2 );
               }
            }
         }
         writer.WriteEndElement();
      }

      #endregion ToOfx
   }
}
