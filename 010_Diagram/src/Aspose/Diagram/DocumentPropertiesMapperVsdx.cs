/*
 * Maps the VSDX document-properties part onto a DocumentProperties object. Load requires the
 * root's scoped attribute to say common, hands element dispatch to the base mapper, and disposes
 * the reader afterwards whatever happens. Each bound key runs a handler that copies one element's
 * text into one property. The three time handlers read dates instead and pass the current value to
 * the reader.
 */
using Aspose.Diagram.Saving;
using Aspose.Diagram.Vsdx.Xml;
using XmlReaderVSDX = Aspose.Diagram.Vsdx.Xml.XmlReaderVSDX;

namespace Aspose.Diagram
{
	/// <summary>
	/// See 2.2.3.1 Document Properties Part
	/// </summary>
	internal class DocumentPropertiesMapperVsdx : XmlDataMapperVsdx
	{
		/// <summary>
		/// Object every handler writes into; its node is also what the base mapper is built on.
		/// </summary>
		private DocumentProperties m_dp;

		public DocumentPropertiesMapperVsdx(DocumentProperties dp, XmlHelperVsdx xmlHelper) : base(dp.DocumentPropertiesNode, xmlHelper)
		{
			m_dp = dp;
			FillKeyFunc();
		}

		protected void FillKeyFunc()
		{
			// Keys bind to handlers by name. Each handler overwrites its property, so a repeated
			// element leaves the last value read.
			keyFuncMap["qh"] = new KeyFunction[] { new KeyFunction(this, "Title") };
			keyFuncMap["lf"] = new KeyFunction[] { new KeyFunction(this, "Subject") };
			keyFuncMap["hy"] = new KeyFunction[] { new KeyFunction(this, "Creator") };
			keyFuncMap["hj"] = new KeyFunction[] { new KeyFunction(this, "Keywords") };
			keyFuncMap["jx"] = new KeyFunction[] { new KeyFunction(this, "Desc") };
			keyFuncMap["gt"] = new KeyFunction[] { new KeyFunction(this, "Category") };
			keyFuncMap["bv"] = new KeyFunction[] { new KeyFunction(this, "Template") };
			keyFuncMap["bs"] = new KeyFunction[] { new KeyFunction(this, "Manager") };
			keyFuncMap["fq"] = new KeyFunction[] { new KeyFunction(this, "Company") };
			keyFuncMap["gi"] = new KeyFunction[] { new KeyFunction(this, "Language") };
			keyFuncMap["di"] = new KeyFunction[] { new KeyFunction(this, "TimeCreated") };
			keyFuncMap["fj"] = new KeyFunction[] { new KeyFunction(this, "TimeSaved") };
			keyFuncMap["cw"] = new KeyFunction[] { new KeyFunction(this, "TimePrinted") };
			keyFuncMap["vlx"] = new KeyFunction[] { new KeyFunction(this, "HyperlinkBase") };
		}

		public override void Load()
		{
			try
			{
				XmlHelperVsdx.XmlAttrItem attrName = new XmlHelperVsdx.XmlAttrItem();
				attrName.Value = string.Empty;
				// Both "common" and "Common" are accepted. Any other value, or a missing
				// attribute, throws before any element is read.
				if (!Reader.TryScopedLookupAttr(attrName) || (attrName.Value != "common" && attrName.Value != "Common"))
				{
					throw new System.Exception(string.Format("Doc properties with common {0} doc properties not supported", "common"));
				}

				base.Load();
			}
			finally
			{
				// Disposed on both success and failure, so the reader is released even when the
				// check above throws.
				Reader.Dispose();
			}
		}

		public void LoadTitle()
		{
			m_dp.Title = Reader.ReadContentAsString();
		}

		public void LoadSubject()
		{
			m_dp.Subject = Reader.ReadContentAsString();
		}

		public void LoadCreator()
		{
			m_dp.Creator = Reader.ReadContentAsString();
		}

		public void LoadManager()
		{
			m_dp.Manager = Reader.ReadContentAsString();
		}

		public void LoadLanguage()
		{
			m_dp.Language = Reader.ReadContentAsString();
		}

		public void LoadCompany()
		{
			m_dp.Company = Reader.ReadContentAsString();
		}

		public void LoadCategory()
		{
			m_dp.Category = Reader.ReadContentAsString();
		}

		public void LoadKeywords()
		{
			m_dp.Keywords = Reader.ReadContentAsString();
		}

		public void LoadHyperlinkBase()
		{
			m_dp.HyperlinkBase = Reader.ReadContentAsString();
		}

		public void LoadTemplate()
		{
			m_dp.Template = Reader.ReadContentAsString();
		}

		public void LoadTimeCreated()
		{
			// The current TimeCreated is handed to the reader together with the element; the same
			// pattern is used for TimeSaved and TimePrinted.
			m_dp.TimeCreated = Reader.ReadContentAsDate(m_dp.TimeCreated);
		}

		public void LoadTimeSaved()
		{
			m_dp.TimeSaved = Reader.ReadContentAsDate(m_dp.TimeSaved);
		}

		public void LoadTimePrinted()
		{
			m_dp.TimePrinted = Reader.ReadContentAsDate(m_dp.TimePrinted);
		}

		public void LoadDesc()
		{
			m_dp.Desc = Reader.ReadContentAsString();
		}
	}
}
