using System;
using System.Xml;

namespace Aspose.Finance.Ofx.TaxW2
{
   /// <summary>
   /// This aggregate represents Codes.
   /// </summary>
   public class Codes
   {
      private string _Code;
      private string _CodeAmount;

      /// <summary>
      /// Codes constructor.
      /// </summary>
      public Codes()
      {
      }

      #region Constructor - XmlNode

      /// <summary>
      /// Codes constructor used for parsing.
      /// </summary>
      /// <param name="xmlNode">XML node to parse.</param>
      internal Codes(XmlNode xmlNode)
      {
         // Unknown children are ignored; a repeated CODE or CODEAMT keeps the last value.
         foreach (XmlNode child in xmlNode.ChildNodes)
         {
            if (child.LocalName.Equals(Tokens.CODE))
            {
               this._Code = child.InnerText;
            }
            else if (child.LocalName.Equals(Tokens.CODEAMT))
            {
               // The amount stays as raw text, so no number formatting or parsing is applied
               // either way.
               this._CodeAmount = child.InnerText;
            }
         }
      }

      #endregion Constructor - XmlNode

      #region Properties

      /// <summary>
      /// Code.
      /// </summary>
      public string Code
      {
         get{ return ( _Code ); }
         set{ _Code = value; }
      }

      /// <summary>
      /// Code amount.
      /// </summary>
      public string CodeAmount
      {
         get{ return ( _CodeAmount ); }
         set{ _CodeAmount = value; }
      }

      #endregion Properties
      #region ToOfx

      /// <summary>
      /// Converts the object to an OFX string.
      /// </summary>
      /// <param name="writer">Output stream.</param>
      /// <param name="tagName">Tag name for the element.</param>
      internal void WriteCodes( XmlTextWriter writer, String tagName )
      {
         // The element is always written, even when both fields are null, giving an empty
         // aggregate.
         writer.WriteStartElement( tagName );
         // Null fields are omitted, but an empty string still writes an empty element.
         if( _Code != null )
         {
            writer.WriteElementString( Tokens.CODE, _Code );
         }
         if( _CodeAmount != null )
         {
            writer.WriteElementString( Tokens.CODEAMT, _CodeAmount );
         }
         writer.WriteEndElement();
      }

      #endregion ToOfx
   }
}
