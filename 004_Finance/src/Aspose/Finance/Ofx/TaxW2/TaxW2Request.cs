using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.TaxW2
{
   /// <summary>
   /// This aggregate represents TaxW2 Request Message.
   /// </summary>
   public class TaxW2Request
   {
      private string _SSN;
      private List<string> _TaxYears;

      #region Constructor - Default

      /// <summary>
      /// TaxW2Request constructor.
      /// </summary>
      public TaxW2Request() {}

      #endregion Constructor - Default
      #region Constructor - XmlNode

      /// <summary>
      /// TaxW2Request constructor used for parsing.
      /// </summary>
      /// <param name="xmlNode">XML node to parse.</param>
      internal TaxW2Request( XmlNode xmlNode )
      {
         // SSN keeps the last value seen, while every TAXYEAR is appended, so repeated years are
         // kept in document order along with any duplicates.
         foreach( XmlNode child in xmlNode.ChildNodes )
         {
            if( child.LocalName.Equals( Tokens.SSN ) )
            {
               this._SSN = child.InnerText;
            }
            else if( child.LocalName.Equals( Tokens.TAXYEAR ) )
            {
                TaxYears.Add( child.InnerText );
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
      /// Tax years.
      /// </summary>
      public List<string> TaxYears
      {
         get
         { 
             // Lazy creation means the getter never returns null, though the setter can still
             // store null.
             if( _TaxYears == null )
             {
                _TaxYears = new List<string>();
             }
            return( _TaxYears ); 
         }
         set{ _TaxYears = value; }
      }

      #endregion Properties
      #region ToOfx

      /// <summary>
      /// Converts the object to an OFX string.
      /// </summary>
      /// <param name="writer">Output stream.</param>
      /// <param name="tagName">Tag name for the element.</param>
      internal void WriteTaxW2Request( XmlTextWriter writer, String tagName )
      {
         writer.WriteStartElement( tagName );
         if( _SSN != null )
         {
            writer.WriteElementString( Tokens.SSN, _SSN );
         }
         // One TAXYEAR element is written per entry; a null entry is passed to the writer
         // unchanged.
         if( _TaxYears != null && _TaxYears.Count > 0 )
         {
            foreach( string taxYear in _TaxYears )
            {
               writer.WriteElementString( Tokens.TAXYEAR, taxYear );
            }
         }
         writer.WriteEndElement();
      }

      #endregion ToOfx
   }
}
