/*
 * Carries one additional state tax withholding entry of a 1099 form as four optional strings and
 * converts it to and from XML. The node constructor copies the inner text of recognised child
 * elements into the fields. WriteAggregate writes each non-null field back under the same key, in
 * a fixed order, inside a wrapper element named by the caller. Values are kept as raw text;
 * nothing is parsed or validated.
 */
using System.Xml;


namespace Aspose.Finance.Ofx.Tax1099
{
	/// <summary> AdditionalStateTaxWithheldAggregate </summary>
	public class AdditionalStateTaxWithheldAggregate
	{
		/// <summary> State (e.g. US) Income tax withheld. Optional </summary>
		private string _stateTaxWithheld;

		/// <summary> State’s name. Optional </summary>
		private string _payerState;

		/// <summary> Payer’s state tax ID number. Optional </summary>
		private string _payerStateId;

		/// <summary> State’s income. Optional </summary>
		private string _stateIncome;

		/// <summary>Constructor
		/// </summary>
		public AdditionalStateTaxWithheldAggregate()
		{
		}

		internal AdditionalStateTaxWithheldAggregate(XmlNode node)
		{
			// Child names are matched on LocalName with case-sensitive equality, so namespace
			// prefixes are ignored. Unknown children are skipped, and if a name repeats the last
			// occurrence wins because each match overwrites the field.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901574555)))
				{
					_stateTaxWithheld = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574537)))
				{
					_payerState = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574584)))
				{
					_payerStateId = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574568)))
				{
					_stateIncome = childNode.InnerText;
				}
			}
		}

		/// <summary>Transfer StateTaxWithheld </summary>
		public string StateTaxWithheld
		{
			get { return _stateTaxWithheld; }
			set { _stateTaxWithheld = value; }
		}

		/// <summary>Transfer PayerState </summary>
		public string PayerState
		{
			get { return _payerState; }
			set { _payerState = value; }
		}

		/// <summary>Transfer PayerStateId </summary>
		public string PayerStateId
		{
			get { return _payerStateId; }
			set { _payerStateId = value; }
		}

		/// <summary>Transfer StateIncome </summary>
		public string StateIncome
		{
			get { return _stateIncome; }
			set { _stateIncome = value; }
		}

		internal void WriteAggregate(XmlTextWriter journalNumber, string form1099AddlStateTaxWithheldAggregate)
		{
			journalNumber.WriteStartElement(form1099AddlStateTaxWithheldAggregate);
			// A null field writes no element at all, while an empty string still writes an empty
			// element.
			if (_stateTaxWithheld != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574555), _stateTaxWithheld);
			}
			if (_payerState != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574537), _payerState);
			}
			if (_payerStateId != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574584), _payerStateId);
			}
			if (_stateIncome != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574568), _stateIncome);
			}
			journalNumber.WriteEndElement();
		}
	}
}
