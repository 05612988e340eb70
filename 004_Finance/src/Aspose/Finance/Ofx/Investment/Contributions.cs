/*
 * Holds eight contribution figures as raw text: pre-tax, after-tax, match, profit sharing,
 * rollover, other vested, other non-vested and total. Each maps to one child element by local
 * name. The parsing constructor fills a field for each recognized child and ignores the rest.
 * WriteContributions writes the non-null fields back under one element named by the caller. Values
 * are never parsed or checked, so Total is neither computed from nor compared with the other
 * fields.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
	public class Contributions
	{
		/// <summary>
		/// All eight fields stay null until they are set or read from input. A null field counts as
		/// absent and is skipped on write.
		/// </summary>
		private string preTax;

		private string afterTax;

		private string match;

		private string profitSharing;

		private string rollover;

		private string otherVest;

		private string otherNonvest;

		private string total;

		public string PreTax
		{
			get
			{
				return preTax;
			}
			set
			{
				preTax = value;
			}
		}

		public string AfterTax
		{
			get
			{
				return afterTax;
			}
			set
			{
				afterTax = value;
			}
		}

		public string Match
		{
			get
			{
				return match;
			}
			set
			{
				match = value;
			}
		}

		public string ProfitSharing
		{
			get
			{
				return profitSharing;
			}
			set
			{
				profitSharing = value;
			}
		}

		public string Rollover
		{
			get
			{
				return rollover;
			}
			set
			{
				rollover = value;
			}
		}

		public string OtherVest
		{
			get
			{
				return otherVest;
			}
			set
			{
				otherVest = value;
			}
		}

		public string OtherNonvest
		{
			get
			{
				return otherNonvest;
			}
			set
			{
				otherNonvest = value;
			}
		}

		public string Total
		{
			get
			{
				return total;
			}
			set
			{
				total = value;
			}
		}

		public Contributions()
		{
		}

		internal Contributions(XmlNode xmlNode)
		{
			// A repeated child name overwrites the earlier value, so only the last occurrence
			// survives a round trip.
			foreach (XmlNode childNode in xmlNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901584622)))
				{
					preTax = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584541)))
				{
					afterTax = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584522)))
				{
					match = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584566)))
				{
					profitSharing = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584554)))
				{
					rollover = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584475)))
				{
					otherVest = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584459)))
				{
					otherNonvest = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584508)))
				{
					total = childNode.InnerText;
				}
			}
		}

		/// <summary>
		/// Output order is fixed regardless of input order: pre-tax, after-tax, match, profit
		/// sharing, rollover, other vested, other non-vested, total. Example: input holding only a
		/// total and then a pre-tax child is written back as pre-tax followed by total.
		/// </summary>
		internal void WriteContributions(XmlTextWriter xmlTextWriter, string elementName)
		{
			xmlTextWriter.WriteStartElement(elementName);
			if (preTax != null)
			{
				xmlTextWriter.WriteElementString(StringTable2.fmp(1901584622), preTax);
			}
			if (afterTax != null)
			{
				xmlTextWriter.WriteElementString(StringTable2.fmp(1901584541), afterTax);
			}
			if (match != null)
			{
				xmlTextWriter.WriteElementString(StringTable2.fmp(1901584522), match);
			}
			if (profitSharing != null)
			{
				xmlTextWriter.WriteElementString(StringTable2.fmp(1901584566), profitSharing);
			}
			if (rollover != null)
			{
				xmlTextWriter.WriteElementString(StringTable2.fmp(1901584554), rollover);
			}
			if (otherVest != null)
			{
				xmlTextWriter.WriteElementString(StringTable2.fmp(1901584475), otherVest);
			}
			if (otherNonvest != null)
			{
				xmlTextWriter.WriteElementString(StringTable2.fmp(1901584459), otherNonvest);
			}
			if (total != null)
			{
				xmlTextWriter.WriteElementString(StringTable2.fmp(1901584508), total);
			}
			xmlTextWriter.WriteEndElement();
		}
	}
}
