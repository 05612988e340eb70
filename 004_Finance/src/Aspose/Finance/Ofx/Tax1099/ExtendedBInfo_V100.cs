/*
 * Groups the proceed descriptions and proceed summaries of a 1099-B extended info block and
 * round-trips them through XML. The node constructor hands each matching child to the
 * ProceedDescription_V100 or ProceedSummary_V100 node constructor and appends the result to the
 * matching list. Within each kind, document order is kept. WriteExtendedInfo writes every
 * description first and then every summary inside a wrapper named by the caller, so interleaved
 * input comes back grouped by kind.
 */
using System.Xml;


namespace Aspose.Finance.Ofx.Tax1099
{
	/// <summary> TaxForm1099B transaction (Proceed data) V 1.00 </summary>
	public class ExtendedBInfo_V100
	{
		/// <summary>
		/// Both lists stay null until their getters run. The writer checks the fields directly, so
		/// writing never allocates them.
		/// </summary>
		private System.Collections.Generic.List<ProceedSummary_V100> _proceedSummaryV100s;
		private System.Collections.Generic.List<ProceedDescription_V100> _proceedDescriptionV100s;

		/// <summary>Constructor
		/// </summary>
		public ExtendedBInfo_V100()
		{
		}

		internal ExtendedBInfo_V100(XmlNode node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901574508)))
				{
					ProceedDescription_V100s.Add(new ProceedDescription_V100(childNode));
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574401)))
				{
					ProceedSummary_V100s.Add(new ProceedSummary_V100(childNode));
				}
			}
		}

		/// <summary>Transfer ProceedSummary_V100s </summary>
		public System.Collections.Generic.List<ProceedSummary_V100> ProceedSummary_V100s
		{
			get
			{
				if (_proceedSummaryV100s == null)
				{
					_proceedSummaryV100s = new System.Collections.Generic.List<ProceedSummary_V100>();
				}
				return _proceedSummaryV100s;
			}
			set { _proceedSummaryV100s = value; }
		}

		/// <summary>Transfer ProceedDescription_V100s </summary>
		public System.Collections.Generic.List<ProceedDescription_V100> ProceedDescription_V100s
		{
			get
			{
				if (_proceedDescriptionV100s == null)
				{
					_proceedDescriptionV100s = new System.Collections.Generic.List<ProceedDescription_V100>();
				}
				return _proceedDescriptionV100s;
			}
			set { _proceedDescriptionV100s = value; }
		}

		internal void WriteExtendedInfo(XmlTextWriter journalNumber, string extendedBInfoV100)
		{
			journalNumber.WriteStartElement(extendedBInfoV100);
			// A null or empty list writes nothing; the wrapper element is still opened and closed.
			if (_proceedDescriptionV100s != null && _proceedDescriptionV100s.Count > 0)
			{
				foreach (ProceedDescription_V100 usField in _proceedDescriptionV100s)
				{
					usField.WriteProceedDescription(journalNumber, StringTable2.fmp(1901574508));
				}
			}
			if (_proceedSummaryV100s != null && _proceedSummaryV100s.Count > 0)
			{
				foreach (ProceedSummary_V100 usField in _proceedSummaryV100s)
				{
					usField.WriteProceedSummary(journalNumber, StringTable2.fmp(1901574401));
				}
			}
			journalNumber.WriteEndElement();
		}
	}
}
