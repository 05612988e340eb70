/*
 * Holds one local tax block of four strings, read from an XML node by the internal constructor and
 * written back by WriteLocalInfo under a tag the caller supplies. Amounts such as wages and tax
 * withheld stay as unparsed text, so whatever number format arrives is written out unchanged.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.TaxW2
{
   /// <summary>
   /// This aggregate represents Local Info.
   /// </summary>
   public class LocalInfo
   {
      /// <summary>
      /// Null means absent, and only null fields are skipped when writing.
      /// </summary>
      private string _Locality;
      private string _LocalWages;
      private string _LocalTaxWithheld;
      private string _LocalityState;

      /// <summary>
      /// LocalInfo constructor.
      /// </summary>
      public LocalInfo()
      {
      }

      #region Constructor - XmlNode

      /// <summary>
      /// LocalInfo constructor used for parsing.
      /// </summary>
      /// <param name="xmlNode">XML node to parse.</param>
      internal LocalInfo(XmlNode xmlNode)
      {
         // Only direct children are read, matched by LocalName with a case-sensitive comparison;
         // unknown children are ignored, and a repeated child keeps its last value.
         foreach (XmlNode child in xmlNode.ChildNodes)
         {
            if (child.LocalName.Equals(Tokens.LOCALITY))
            {
               this._Locality = child.InnerText;
            }
            else if (child.LocalName.Equals(Tokens.LOCALWAGES))
            {
               // There is no numeric parsing: a value like "1,234.50" is kept exactly as given,
               // and a non-numeric value is not rejected.
               this._LocalWages = child.InnerText;
            }
            else if (child.LocalName.Equals(Tokens.LOCALTAXWH))
            {
               this._LocalTaxWithheld = child.InnerText;
            }
            else if (child.LocalName.Equals(Tokens.LOCALITYSTATE))
            {
               this._LocalityState = child.InnerText;
            }
         }
      }

      #endregion Constructor - XmlNode

      #region Properties

      /// <summary>
      /// Locality.
      /// </summary>
      public string Locality
      {
         get{ return ( _Locality ); }
         set{ _Locality = value; }
      }

      /// <summary>
      /// Local wages.
      /// </summary>
      public string LocalWages
      {
         get{ return ( _LocalWages ); }
         set{ _LocalWages = value; }
      }

      /// <summary>
      /// Local tax withheld.
      /// </summary>
      public string LocalTaxWithheld
      {
         get{ return ( _LocalTaxWithheld ); }
         set{ _LocalTaxWithheld = value; }
      }

      /// <summary>
      /// Locality state.
      /// </summary>
      public string LocalityState
      {
         get{ return ( _LocalityState ); }
         set{ _LocalityState = value; }
      }

      #endregion Properties
      #region ToOfx

      /// <summary>
      /// Converts the object to an OFX string.
      /// </summary>
      /// <param name="writer">Output stream.</param>
      /// <param name="tagName">Tag name for the element.</param>
      internal void WriteLocalInfo( XmlTextWriter writer, String tagName )
      {
         // The start element is always written, so a LocalInfo with all fields null still yields
         // an empty element under tagName.
         writer.WriteStartElement( tagName );
         // The output order is locality, wages, tax withheld, then locality state, whatever the
         // input order was.
         if( _Locality != null )
         {
            writer.WriteElementString( Tokens.LOCALITY, _Locality );
         }
         if( _LocalWages != null )
         {
            writer.WriteElementString( Tokens.LOCALWAGES, _LocalWages );
         }
         if( _LocalTaxWithheld != null )
         {
            writer.WriteElementString( Tokens.LOCALTAXWH, _LocalTaxWithheld );
         }
         if( _LocalityState != null )
         {
            writer.WriteElementString( Tokens.LOCALITYSTATE, _LocalityState );
         }
         // Closes the element so the writer is back at the caller's depth.
         writer.WriteEndElement();
      }

      #endregion ToOfx
   }
}
