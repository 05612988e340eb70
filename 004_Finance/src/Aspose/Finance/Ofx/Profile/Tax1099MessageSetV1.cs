/*
 * Adds two flags and a list of supported tax years to the common version fields. The base reads
 * the shared part of the node, and the constructor then assigns the flags and appends each year in
 * document order. The writer outputs the WriteCore content, both flags (always, false by default),
 * and one element per year.
 */
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	public class Tax1099MessageSetV1 : AbstractMessageSetVersion
	{
		private bool tax1099Download;

		private bool extended1099B;

		private List<string> taxYearSupporteds;

		public Tax1099MessageSetV1()
		{
		}

		internal Tax1099MessageSetV1(XmlNode node)
			: base(node)
		{
            foreach (XmlNode child in node.ChildNodes)
			{
                if (child.LocalName.Equals(StringTable2.fmp(1901562539)))
				{
					tax1099Download = InvariantFormatter.ParseBoolean(child.InnerText);
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901562461)))
				{
					extended1099B = InvariantFormatter.ParseBoolean(child.InnerText);
					continue;
				}
                // The same key as in Tax1098MessageSetV1 is used for the year elements, and each
                // one adds an entry. Two children with the same year give two identical entries.
                if (child.LocalName.Equals(StringTable2.fmp(1901562612)))
				{
					TaxYearSupporteds.Add(child.InnerText);
				}
			}
		}

		public bool Tax1099Download
		{
			get
			{
				return tax1099Download;
			}
			set
			{
				tax1099Download = value;
			}
		}

		public bool Extended1099B
		{
			get
			{
				return extended1099B;
			}
			set
			{
				extended1099B = value;
			}
		}

		/// <summary>
		/// Lazily created, so reading the property never returns null unless null was assigned
		/// after it was last read.
		/// </summary>
		public List<string> TaxYearSupporteds
		{
			get
			{
				if (taxYearSupporteds == null)
				{
					taxYearSupporteds = new List<string>();
				}
				return taxYearSupporteds;
			}
			set
			{
				taxYearSupporteds = value;
			}
		}

		internal void WriteTax1099MessageSetV1(XmlTextWriter writer, string elementName)
		{
            writer.WriteStartElement(elementName);
            WriteCore(writer);
			writer.WriteElementString(StringTable2.fmp(1901562539), InvariantFormatter.ToInvariantString(tax1099Download));
			writer.WriteElementString(StringTable2.fmp(1901562461), InvariantFormatter.ToInvariantString(extended1099B));
			// Skips a null or empty list, so an untouched instance ends right after the two flags.
			if (taxYearSupporteds != null && taxYearSupporteds.Count > 0)
			{
                foreach (string year in taxYearSupporteds)
				{
                    writer.WriteElementString(StringTable2.fmp(1901562612), year);
                }
            }
            writer.WriteEndElement();
		}
    }
}
