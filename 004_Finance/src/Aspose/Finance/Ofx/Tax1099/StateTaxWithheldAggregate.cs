/*
 * Carries one state tax withholding entry of a 1099 form as raw strings and round-trips it through
 * XML: amount, payer state, payer state ID and state distribution. The payer state keys match
 * those in AdditionalStateTaxWithheldAggregate, and the amount key matches
 * LocalTaxWithheldAggregate, so the three aggregates share element names where their fields
 * coincide. WriteStateTax emits non-null fields in fixed order inside a wrapper named by the
 * caller.
 */
using System.Xml;


namespace Aspose.Finance.Ofx.Tax1099
{
	/// <summary> StateTaxWithheldAggregate </summary>
	public class StateTaxWithheldAggregate
	{
		/// <summary> State income tax withheld. Optional </summary>
		private string _amount;

		/// <summary> State’s name. Optional </summary>
		private string _payerState;

		/// <summary> Payer’s state tax ID number. Optional </summary>
		private string _payerStateId;

		/// <summary> State income tax distribution. Optional </summary>
		private string _stateDistribution;

		/// <summary>Constructor
		/// </summary>
		public StateTaxWithheldAggregate()
		{
		}

		internal StateTaxWithheldAggregate(XmlNode node)
		{
			// Children are matched by case-sensitive LocalName. Unrecognised ones are ignored, and
			// a duplicate overwrites the earlier value.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901574376)))
				{
					_amount = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574537)))
				{
					_payerState = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574584)))
				{
					_payerStateId = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901569666)))
				{
					_stateDistribution = childNode.InnerText;
				}
			}
		}

		/// <summary>Transfer Amount </summary>
		public string Amount
		{
			get { return _amount; }
			set { _amount = value; }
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

		/// <summary>Transfer StateDistribution </summary>
		public string StateDistribution
		{
			get { return _stateDistribution; }
			set { _stateDistribution = value; }
		}

		internal void WriteStateTax(XmlTextWriter journalNumber, string form1099StateTaxWithheldAggregate)
		{
			journalNumber.WriteStartElement(form1099StateTaxWithheldAggregate);
			// A null field writes nothing, so reading an element that lacked a child and writing
			// it again leaves that child out. An empty string writes an empty element.
			if (_amount != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574376), _amount);
			}
			if (_payerState != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574537), _payerState);
			}
			if (_payerStateId != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574584), _payerStateId);
			}
			if (_stateDistribution != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901569666), _stateDistribution);
			}
			journalNumber.WriteEndElement();
		}
	}
}
