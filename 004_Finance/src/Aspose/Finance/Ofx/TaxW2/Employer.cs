/*
 * Holds one employer block as plain strings, filled by the setters or by the internal constructor
 * that reads an XML node, and written back by WriteEmployer. Both directions use the same ten
 * fields and the same Tokens names, so recognized children survive a parse and write, reordered
 * into WriteEmployer's fixed sequence. Values are kept as raw text without checks, and a null
 * field means nothing is written for it.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.TaxW2
{
   /// <summary>
   /// This aggregate represents Employer.
   /// </summary>
   public class Employer
   {
      /// <summary>
      /// Each field is null until it is set or parsed; an empty element in the input gives an empty
      /// string, which is not null and so is written back.
      /// </summary>
      private string _FederalIdNumber;
      private string _Name1;
      private string _Name2;
      private string _Address1;
      private string _Address2;
      private string _Address3;
      private string _City;
      private string _State;
      private string _PostalCode;
      private string _CountryString;

      /// <summary>
      /// Employer constructor.
      /// </summary>
      public Employer()
      {
      }

      #region Constructor - XmlNode

      /// <summary>
      /// Employer constructor used for parsing.
      /// </summary>
      /// <param name="xmlNode">XML node to parse.</param>
      internal Employer(XmlNode xmlNode)
      {
         // Only immediate children are examined, matched on LocalName so a namespace prefix does
         // not matter. Anything unrecognized is dropped, and a repeated child leaves its last
         // value.
         foreach (XmlNode child in xmlNode.ChildNodes)
         {
            // The FID token maps to FederalIdNumber; the match is case-sensitive, so a differently
            // cased tag is ignored.
            if (child.LocalName.Equals(Tokens.FID))
            {
               this._FederalIdNumber = child.InnerText;
            }
            else if (child.LocalName.Equals(Tokens.NAME1))
            {
               // The two name lines are kept as separate fields and are never joined; each one
               // maps to its own token.
               this._Name1 = child.InnerText;
            }
            else if (child.LocalName.Equals(Tokens.NAME2))
            {
               this._Name2 = child.InnerText;
            }
            else if (child.LocalName.Equals(Tokens.ADDR1))
            {
               // The three address lines are independent fields. For example, input with only
               // ADDR2 leaves Address1 null, and only ADDR2 is written back.
               this._Address1 = child.InnerText;
            }
            else if (child.LocalName.Equals(Tokens.ADDR2))
            {
               this._Address2 = child.InnerText;
            }
            else if (child.LocalName.Equals(Tokens.ADDR3))
            {
               this._Address3 = child.InnerText;
            }
            else if (child.LocalName.Equals(Tokens.CITY))
            {
               this._City = child.InnerText;
            }
            else if (child.LocalName.Equals(Tokens.STATE))
            {
               this._State = child.InnerText;
            }
            else if (child.LocalName.Equals(Tokens.POSTALCODE))
            {
               this._PostalCode = child.InnerText;
            }
            else if (child.LocalName.Equals(Tokens.COUNTRY))
            {
               // The country text is stored as given, with no lookup or normalization.
               this._CountryString = child.InnerText;
            }
         }
      }

      #endregion Constructor - XmlNode

      #region Properties

      /// <summary>
      /// Federal ID.
      /// </summary>
      public string FederalIdNumber
      {
         // These are plain pass-through accessors with no validation; assigning null omits the
         // element on the next write.
         get{ return ( _FederalIdNumber ); }
         set{ _FederalIdNumber = value; }
      }

      /// <summary>
      /// Name 1.
      /// </summary>
      public string Name1
      {
         get{ return ( _Name1 ); }
         set{ _Name1 = value; }
      }

      /// <summary>
      /// Name 2.
      /// </summary>
      public string Name2
      {
         get{ return ( _Name2 ); }
         set{ _Name2 = value; }
      }

      /// <summary>
      /// Address 1.
      /// </summary>
      public string Address1
      {
         get{ return ( _Address1 ); }
         set{ _Address1 = value; }
      }

      /// <summary>
      /// Address 2.
      /// </summary>
      public string Address2
      {
         get{ return ( _Address2 ); }
         set{ _Address2 = value; }
      }

      /// <summary>
      /// Address 3.
      /// </summary>
      public string Address3
      {
         get{ return ( _Address3 ); }
         set{ _Address3 = value; }
      }

      /// <summary>
      /// City.
      /// </summary>
      public string City
      {
         get{ return ( _City ); }
         set{ _City = value; }
      }

      /// <summary>
      /// State.
      /// </summary>
      public string State
      {
         get{ return ( _State ); }
         set{ _State = value; }
      }

      /// <summary>
      /// Postal code.
      /// </summary>
      public string PostalCode
      {
         get{ return ( _PostalCode ); }
         set{ _PostalCode = value; }
      }

      /// <summary>
      /// Country.
      /// </summary>
      public string CountryString
      {
         get{ return ( _CountryString ); }
         set{ _CountryString = value; }
      }

      #endregion Properties
      #region ToOfx

      /// <summary>
      /// Converts the object to an OFX string.
      /// </summary>
      /// <param name="writer">Output stream.</param>
      /// <param name="tagName">Tag name for the element.</param>
      internal void WriteEmployer( XmlTextWriter writer, String tagName )
      {
         // The tag comes from the caller, and the start element is always written, so an Employer
         // with every field null still produces an empty element.
         writer.WriteStartElement( tagName );
         // The output order is fixed, from federal ID to country, and does not depend on the order
         // in which the fields were parsed.
         if( _FederalIdNumber != null )
         {
            writer.WriteElementString( Tokens.FID, _FederalIdNumber );
         }
         if( _Name1 != null )
         {
            writer.WriteElementString( Tokens.NAME1, _Name1 );
         }
         if( _Name2 != null )
         {
            writer.WriteElementString( Tokens.NAME2, _Name2 );
         }
         if( _Address1 != null )
         {
            writer.WriteElementString( Tokens.ADDR1, _Address1 );
         }
         if( _Address2 != null )
         {
            writer.WriteElementString( Tokens.ADDR2, _Address2 );
         }
         if( _Address3 != null )
         {
            writer.WriteElementString( Tokens.ADDR3, _Address3 );
         }
         if( _City != null )
         {
            writer.WriteElementString( Tokens.CITY, _City );
         }
         if( _State != null )
         {
            writer.WriteElementString( Tokens.STATE, _State );
         }
         if( _PostalCode != null )
         {
            writer.WriteElementString( Tokens.POSTALCODE, _PostalCode );
         }
         if( _CountryString != null )
         {
            // WriteElementString escapes the text, so reserved characters in any field become
            // entities.
            writer.WriteElementString( Tokens.COUNTRY, _CountryString );
         }
         // Balances the start element above, so the writer returns to the caller's depth.
         writer.WriteEndElement();
      }

      #endregion ToOfx
   }
}
