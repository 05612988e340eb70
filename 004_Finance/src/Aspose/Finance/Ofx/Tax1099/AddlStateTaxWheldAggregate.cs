/*
 * Holds one state code, state ID number and state tax withheld triple as raw strings and
 * round-trips it through XML. The node constructor fills the fields from matching child elements.
 * WriteAggregate emits the non-null ones in that fixed order inside a wrapper named by the caller.
 * Its three element keys are the same ones ProceedDescription_V100 uses for its first set of state
 * fields.
 */
using System.Xml;


namespace Aspose.Finance.Ofx.Tax1099
{
	/// <summary> AddlStateTaxWheldAggregate </summary>
	public class AddlStateTaxWheldAggregate
	{
		/// <summary> State code Required </summary>
		private string _stateCode;

		/// <summary> State ID number Required </summary>
		private string _stateIdNumber;

		/// <summary> State tax withheld Required </summary>
		private string _stateTaxWithheld;

		/// <summary>Constructor
		/// </summary>
		public AddlStateTaxWheldAggregate()
		{
		}

		internal AddlStateTaxWheldAggregate(XmlNode node)
		{
			// Later duplicates of a child overwrite earlier ones; children with other names are
			// ignored.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901574489)))
				{
					_stateCode = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574473)))
				{
					_stateIdNumber = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574520)))
				{
					_stateTaxWithheld = childNode.InnerText;
				}
			}
		}

		/// <summary>Transfer StateCode </summary>
		public string StateCode
		{
			get { return _stateCode; }
			set { _stateCode = value; }
		}

		/// <summary>Transfer StateIdNumber </summary>
		public string StateIdNumber
		{
			get { return _stateIdNumber; }
			set { _stateIdNumber = value; }
		}

		/// <summary>Transfer StateTaxWithheld </summary>
		public string StateTaxWithheld
		{
			get { return _stateTaxWithheld; }
			set { _stateTaxWithheld = value; }
		}

		internal void WriteAggregate(XmlTextWriter journalNumber, string form1099AddlStateTaxWithheldAggregate)
		{
			// The wrapper is written even when all three fields are null, giving an empty element.
			journalNumber.WriteStartElement(form1099AddlStateTaxWithheldAggregate);
			if (_stateCode != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574489), _stateCode);
			}
			if (_stateIdNumber != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574473), _stateIdNumber);
			}
			if (_stateTaxWithheld != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574520), _stateTaxWithheld);
			}
			journalNumber.WriteEndElement();
		}
	}
}
