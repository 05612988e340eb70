using System;
using System.Xml;

namespace Aspose.Finance.Ofx.TaxW2
{
   /// <summary>
   /// This aggregate represents Other.
   /// </summary>
   public class Other
   {
      private string _OtherDescription;
      private string _OtherAmount;

      /// <summary>
      /// Other constructor.
      /// </summary>
      public Other()
      {
      }

      #region Constructor - XmlNode

      /// <summary>
      /// Other constructor used for parsing.
      /// </summary>
      /// <param name="xmlNode">XML node to parse.</param>
      internal Other(XmlNode xmlNode)
      {
         // Unknown children are ignored, and a repeated element keeps the last value.
         foreach (XmlNode child in xmlNode.ChildNodes)
         {
            if (child.LocalName.Equals(Tokens.OTHERDESC))
            {
               this._OtherDescription = child.InnerText;
            }
            else if (child.LocalName.Equals(Tokens.OTHERAMT))
            {
               // The amount stays as raw text, with no numeric conversion.
               this._OtherAmount = child.InnerText;
            }
         }
      }

      #endregion Constructor - XmlNode

      #region Properties

      /// <summary>
      /// Other description.
      /// </summary>
      public string OtherDescription
      {
         get{ return ( _OtherDescription ); }
         set{ _OtherDescription = value; }
      }

      /// <summary>
      /// Other amount.
      /// </summary>
      public string OtherAmount
      {
         get{ return ( _OtherAmount ); }
         set{ _OtherAmount = value; }
      }

      #endregion Properties
      #region ToOfx

      /// <summary>
      /// Converts the object to an OFX string.
      /// </summary>
      /// <param name="writer">Output stream.</param>
      /// <param name="tagName">Tag name for the element.</param>
      internal void WriteOther( XmlTextWriter writer, String tagName )
      {
         // The wrapper element is always written, even when both fields are null.
         writer.WriteStartElement( tagName );
         // Null fields are omitted, but an empty string still writes an empty element.
         if( _OtherDescription != null )
         {
            writer.WriteElementString( Tokens.OTHERDESC, _OtherDescription );
         }
         if( _OtherAmount != null )
         {
            writer.WriteElementString( Tokens.OTHERAMT, _OtherAmount );
         }
         writer.WriteEndElement();
      }

      #endregion ToOfx
   }
}
