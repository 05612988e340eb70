/*
 * Stores one local tax withholding entry of a 1099 form as three optional strings and round-trips
 * it through XML. The node constructor copies the text of matching children into the fields.
 * WriteLocalTax writes back each non-null one, in fixed order, inside a wrapper named by the
 * caller. The amount key is shared with StateTaxWithheldAggregate.
 */
using System.Xml;


namespace Aspose.Finance.Ofx.Tax1099
{
	/// <summary> LocalTaxWithheldAggregate </summary>
	public class LocalTaxWithheldAggregate
	{
		/// <summary> Local income tax withheld. Optional </summary>
		private string _amount;

		/// <summary> Name of locality. Optional </summary>
		private string _nameLocality;

		/// <summary> Local income tax distribution. Optional </summary>
		private string _localDistribution;

		/// <summary>Constructor
		/// </summary>
		public LocalTaxWithheldAggregate()
		{
		}

		internal LocalTaxWithheldAggregate(XmlNode node)
		{
			// Matching is case-sensitive on LocalName. A repeated child overwrites the earlier
			// value, and unknown children are skipped.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901574376)))
				{
					_amount = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574295)))
				{
					_nameLocality = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574277)))
				{
					_localDistribution = childNode.InnerText;
				}
			}
		}

		/// <summary>Transfer Amount </summary>
		public string Amount
		{
			get { return _amount; }
			set { _amount = value; }
		}

		/// <summary>Transfer NameLocality </summary>
		public string NameLocality
		{
			get { return _nameLocality; }
			set { _nameLocality = value; }
		}

		/// <summary>Transfer LocalDistribution </summary>
		public string LocalDistribution
		{
			get { return _localDistribution; }
			set { _localDistribution = value; }
		}

		internal void WriteLocalTax(XmlTextWriter journalNumber, string form1099LocalTaxWithheldAggregate)
		{
			journalNumber.WriteStartElement(form1099LocalTaxWithheldAggregate);
			// Null fields are omitted. Output order is amount, locality name, distribution,
			// whatever the input order was.
			if (_amount != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574376), _amount);
			}
			if (_nameLocality != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574295), _nameLocality);
			}
			if (_localDistribution != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574277), _localDistribution);
			}
			journalNumber.WriteEndElement();
		}
	}
}
