/*
 * Adds a download flag and a list of supported tax years to the common version fields. The base
 * handles the shared part of the node, and each year element is appended in document order. The
 * writer outputs the WriteCore content, then the flag, which is always present, then one element
 * per year.
 */
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	public class Tax1098MessageSetV1 : AbstractMessageSetVersion
	{
		private bool tax1098Download;

		private List<string> taxYearSupporteds;

		public Tax1098MessageSetV1()
		{
		}

		internal Tax1098MessageSetV1(XmlNode node)
			: base(node)
		{
            foreach (XmlNode child in node.ChildNodes)
			{
                if (child.LocalName.Equals(StringTable2.fmp(1901562499)))
				{
					tax1098Download = InvariantFormatter.ParseBoolean(child.InnerText);
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901562612)))
				{
					// Years stay as raw strings, so duplicates and empty text are kept exactly as
					// read. The list is created through the property on the first year.
					TaxYearSupporteds.Add(child.InnerText);
				}
			}
		}

		public bool Tax1098Download
		{
			get
			{
				return tax1098Download;
			}
			set
			{
				tax1098Download = value;
			}
		}

		/// <summary>
		/// Created empty on first read, so callers can append years directly. Assigning null resets
		/// it to that state.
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

		internal void WriteTax1098MessageSetV1(XmlTextWriter writer, string elementName)
		{
            writer.WriteStartElement(elementName);
            WriteCore(writer);
            writer.WriteElementString(StringTable2.fmp(1901562499), InvariantFormatter.ToInvariantString(tax1098Download));
			// An empty or never-created list writes nothing. Years are sibling elements with no
			// wrapper.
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
