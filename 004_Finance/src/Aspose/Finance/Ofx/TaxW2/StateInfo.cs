using System;
using System.Xml;

namespace Aspose.Finance.Ofx.TaxW2
{
   /// <summary>
   /// This aggregate represents State Info.
   /// </summary>
   public class StateInfo
   {
      private string _StateCode;
      private string _EmployerStateId;
      private string _StateWages;
      private string _StateTaxWithheld;

      /// <summary>
      /// StateInfo constructor.
      /// </summary>
      public StateInfo()
      {
      }

      #region Constructor - XmlNode

      /// <summary>
      /// StateInfo constructor used for parsing.
      /// </summary>
      /// <param name="xmlNode">XML node to parse.</param>
      internal StateInfo(XmlNode xmlNode)
      {
         // Parsing uses the W-2 state code token STATECODEW2, not a general state token; writing
         // uses the same one so a round trip matches.
         foreach (XmlNode child in xmlNode.ChildNodes)
         {
            if (child.LocalName.Equals(Tokens.STATECODEW2))
            {
               this._StateCode = child.InnerText;
            }
            else if (child.LocalName.Equals(Tokens.EMPLOYERSTATEID))
            {
               this._EmployerStateId = child.InnerText;
            }
            else if (child.LocalName.Equals(Tokens.STATEWAGES))
            {
               // Wages and tax withheld are kept as raw text, with no numeric parsing or
               // formatting in either direction.
               this._StateWages = child.InnerText;
            }
            else if (child.LocalName.Equals(Tokens.STATETAXWH))
            {
               this._StateTaxWithheld = child.InnerText;
            }
         }
      }

      #endregion Constructor - XmlNode

      #region Properties

      /// <summary>
      /// State code.
      /// </summary>
      public string StateCode
      {
         get{ return ( _StateCode ); }
         set{ _StateCode = value; }
      }

      /// <summary>
      /// Employer state id.
      /// </summary>
      public string EmployerStateId
      {
         get{ return ( _EmployerStateId ); }
         set{ _EmployerStateId = value; }
      }

      /// <summary>
      /// State wages.
      /// </summary>
      public string StateWages
      {
         get{ return ( _StateWages ); }
         set{ _StateWages = value; }
      }

      /// <summary>
      /// State tax withheld.
      /// </summary>
      public string StateTaxWithheld
      {
         get{ return ( _StateTaxWithheld ); }
         set{ _StateTaxWithheld = value; }
      }

      #endregion Properties
      #region ToOfx

      /// <summary>
      /// Converts the object to an OFX string.
      /// </summary>
      /// <param name="writer">Output stream.</param>
      /// <param name="tagName">Tag name for the element.</param>
      internal void WriteStateInfo( XmlTextWriter writer, String tagName )
      {
         // The wrapper element is always written, even when all four fields are null.
         writer.WriteStartElement( tagName );
         // Null fields are skipped; the write order here sets the element order in the output.
         if( _StateCode != null )
         {
            writer.WriteElementString( Tokens.STATECODEW2, _StateCode );
         }
         if( _EmployerStateId != null )
         {
            writer.WriteElementString( Tokens.EMPLOYERSTATEID, _EmployerStateId );
         }
         if( _StateWages != null )
         {
            writer.WriteElementString( Tokens.STATEWAGES, _StateWages );
         }
         if( _StateTaxWithheld != null )
         {
            writer.WriteElementString( Tokens.STATETAXWH, _StateTaxWithheld );
         }
         writer.WriteEndElement();
      }

      #endregion ToOfx
   }
}
