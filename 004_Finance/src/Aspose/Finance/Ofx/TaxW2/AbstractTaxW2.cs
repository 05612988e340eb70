using System;
using System.Xml;

namespace Aspose.Finance.Ofx.TaxW2
{
   /// <summary>
   /// Represents TAXW2.
   /// </summary>
   public abstract class AbstractTaxW2
   {
      private string _TaxYear;
      private string _ControlNumber;
      private bool _Void;
      /// <summary>
      /// Tracks whether VOID was ever seen or set, so an untouched false is not written out.
      /// </summary>
      private bool _ShouldWriteVoid;

      /// <summary>
      /// AbstractTaxW2 constructor, should only be called within sub classes.
      /// </summary>
      internal AbstractTaxW2()
      {
      }

      /// <summary>
      /// AbstractTaxW2 constructor used for parsing, should only be called within sub classes.
      /// </summary>
      /// <param name="xmlNode">XML node to parse.</param>
      internal AbstractTaxW2(XmlNode xmlNode)
      {
         // Repeated elements overwrite earlier ones; unknown children are skipped so subclasses
         // can parse them.
         foreach( XmlNode child in xmlNode.ChildNodes )
         {
            if( child.LocalName.Equals( Tokens.TAXYEAR ) )
            {
               this._TaxYear = child.InnerText;
            }
            else if( child.LocalName.Equals( Tokens.CONTROLNUM ) )
            {
               this._ControlNumber = child.InnerText;
            }
            else if( child.LocalName.Equals( Tokens.VOID ) )
            {
               this._Void = InvariantFormatter.ParseBoolean( child.InnerText );
               // Marks VOID for output even when it parsed as false, so a round trip keeps the
               // element.
               _ShouldWriteVoid = true;
            }
         }
      }

      /// <summary>
      /// Tax year.
      /// </summary>
      public string TaxYear
      {
         get{ return ( _TaxYear ); }
         set{ _TaxYear = value; }
      }

      /// <summary>
      /// Control number.
      /// </summary>
      public string ControlNumber
      {
         get{ return ( _ControlNumber ); }
         set{ _ControlNumber = value; }
      }

      /// <summary>
      /// Void.
      /// </summary>
      public bool Void
      {
         get{ return ( _Void ); }
         // Any assignment, including false, makes VOID appear in the output.
         set{ _Void = value; _ShouldWriteVoid = true; }
      }

      /// <summary>
      /// Writes only the shared fields; the caller opens and closes the enclosing element.
      /// </summary>
      internal void WriteCommonFields( XmlTextWriter writer )
      {
         if( _TaxYear != null )
         {
            writer.WriteElementString( Tokens.TAXYEAR, _TaxYear );
         }
         if( _ControlNumber != null )
         {
            writer.WriteElementString( Tokens.CONTROLNUM, _ControlNumber );
         }
         // Without this flag a default false would always be written, adding VOID to documents
         // that lacked it.
         if( _ShouldWriteVoid )
         {
            writer.WriteElementString( Tokens.VOID, InvariantFormatter.ToInvariantString( _Void ) );
         }
      }
   }
}
