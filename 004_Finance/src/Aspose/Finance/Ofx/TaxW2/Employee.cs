/*
 * Holds one employee block of a W2 aggregate as plain strings. The block is filled either through
 * the public setters or by the internal constructor that reads an XML node, and WriteEmployee
 * turns it back into XML. Parsing and writing share the twelve private fields and the same Tokens
 * names, so each recognized child survives a parse and write. The children come out in
 * WriteEmployee's fixed order, not the input order. No field is validated or converted, and a null
 * field is simply left out of the output.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.TaxW2
{
   /// <summary>
   /// This aggregate represents Employee.
   /// </summary>
   public class Employee
   {
      /// <summary>
      /// Every field starts as null, which is the only marker for absent; an empty element in the
      /// input gives an empty string, which is kept and later written back as an empty element.
      /// </summary>
      private string _SSN;
      private string _FirstName;
      private string _MiddleName;
      private string _LastName;
      private string _Suffix;
      private string _Address1;
      private string _Address2;
      private string _Address3;
      private string _City;
      private string _State;
      private string _PostalCode;
      private string _CountryString;

      /// <summary>
      /// Employee constructor.
      /// </summary>
      public Employee()
      {
      }

      #region Constructor - XmlNode

      /// <summary>
      /// Employee constructor used for parsing.
      /// </summary>
      /// <param name="xmlNode">XML node to parse.</param>
      internal Employee(XmlNode xmlNode)
      {
         // Only direct children are visited, and LocalName ignores any namespace prefix; children
         // whose names match none of the tokens are skipped without error.
         foreach (XmlNode child in xmlNode.ChildNodes)
         {
            // The comparisons are ordinal and case-sensitive, so a child spelled with different
            // case is ignored; if the same child appears twice, the later one overwrites the
            // earlier.
            if (child.LocalName.Equals(Tokens.SSN))
            {
               // InnerText joins the text of all descendants, so any markup nested inside a child
               // is flattened into one string.
               this._SSN = child.InnerText;
            }
            else if (child.LocalName.Equals(Tokens.FIRSTNAME))
            {
               this._FirstName = child.InnerText;
            }
            else if (child.LocalName.Equals(Tokens.MIDDLENAME))
            {
               this._MiddleName = child.InnerText;
            }
            else if (child.LocalName.Equals(Tokens.LASTNAME))
            {
               this._LastName = child.InnerText;
            }
            else if (child.LocalName.Equals(Tokens.SUFFIX))
            {
               this._Suffix = child.InnerText;
            }
            else if (child.LocalName.Equals(Tokens.ADDR1))
            {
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
               // The COUNTRY child is stored as raw text in CountryString, with no lookup or check
               // against a list of codes.
               this._CountryString = child.InnerText;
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
         // The accessors pass values straight through: setting null removes the element from the
         // next write, while setting an empty string still writes it.
         get{ return ( _SSN ); }
         set{ _SSN = value; }
      }

      /// <summary>
      /// First name.
      /// </summary>
      public string FirstName
      {
         get{ return ( _FirstName ); }
         set{ _FirstName = value; }
      }

      /// <summary>
      /// Middle name.
      /// </summary>
      public string MiddleName
      {
         get{ return ( _MiddleName ); }
         set{ _MiddleName = value; }
      }

      /// <summary>
      /// Last name.
      /// </summary>
      public string LastName
      {
         get{ return ( _LastName ); }
         set{ _LastName = value; }
      }

      /// <summary>
      /// Suffix.
      /// </summary>
      public string Suffix
      {
         get{ return ( _Suffix ); }
         set{ _Suffix = value; }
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
      internal void WriteEmployee( XmlTextWriter writer, String tagName )
      {
         // The element name comes from the caller rather than from a token, and the writer must be
         // positioned where a child element may start.
         writer.WriteStartElement( tagName );
         // Fields are written in this fixed order, SSN first and country last, whatever order they
         // were parsed in; each one is skipped only when it is null.
         if( _SSN != null )
         {
            writer.WriteElementString( Tokens.SSN, _SSN );
         }
         if( _FirstName != null )
         {
            writer.WriteElementString( Tokens.FIRSTNAME, _FirstName );
         }
         if( _MiddleName != null )
         {
            writer.WriteElementString( Tokens.MIDDLENAME, _MiddleName );
         }
         if( _LastName != null )
         {
            writer.WriteElementString( Tokens.LASTNAME, _LastName );
         }
         if( _Suffix != null )
         {
            writer.WriteElementString( Tokens.SUFFIX, _Suffix );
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
            // WriteElementString escapes the text, so characters such as ampersands in any field
            // are written as entities rather than as raw markup.
            writer.WriteElementString( Tokens.COUNTRY, _CountryString );
         }
         // Closing here balances the start element above, so each call leaves the writer at the
         // depth it found it. This holds even when every field is null and only an empty element
         // is produced.
         writer.WriteEndElement();
      }

      #endregion ToOfx
   }
}
