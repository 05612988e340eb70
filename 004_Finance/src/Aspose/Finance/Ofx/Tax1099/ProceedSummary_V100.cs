/*
 * Holds one 1099-B proceed summary row as raw strings and round-trips it through XML: an 8949
 * code, an adjustment code, summed cost basis, sales price and adjustment amount, plus a
 * description. ExtendedBInfo_V100 builds instances from its child nodes and calls
 * WriteProceedSummary to emit them. The 8949 code key is shared with ProceedDescription_V100, so
 * both kinds use the same element name for that value.
 */
using System.Xml;


namespace Aspose.Finance.Ofx.Tax1099
{
	/// <summary> ProceedSummary_V100 </summary>
	public class ProceedSummary_V100
	{
		/// <summary>
		/// Amounts are kept as text and no arithmetic or number parsing happens here, so whatever
		/// format was read is written back unchanged.
		/// </summary>
		private string _form8949Code;
		private string _adjCode;
		private string _sumCostBasis;
		private string _sumSalesPrice;
		private string _sumAdjustmentAmount;
		private string _sumDescription;

		/// <summary>Constructor
		/// </summary>
		public ProceedSummary_V100()
		{
		}

		internal ProceedSummary_V100(XmlNode node)
		{
			// Children are matched by case-sensitive LocalName. Unknown names are ignored, and a
			// repeated name keeps the last value.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901574229)))
				{
					_form8949Code = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901569807)))
				{
					_adjCode = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901569853)))
				{
					_sumCostBasis = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901569838)))
				{
					_sumSalesPrice = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901569729)))
				{
					_sumAdjustmentAmount = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901569777)))
				{
					_sumDescription = childNode.InnerText;
				}
			}
		}

		/// <summary>Transfer Form8949Code </summary>
		public string Form8949Code
		{
			get { return _form8949Code; }
			set { _form8949Code = value; }
		}

		/// <summary>Transfer ADJCode </summary>
		public string ADJCode
		{
			get { return _adjCode; }
			set { _adjCode = value; }
		}

		/// <summary>Transfer SumCostBasis </summary>
		public string SumCostBasis
		{
			get { return _sumCostBasis; }
			set { _sumCostBasis = value; }
		}

		/// <summary>Transfer SumSalesPrice </summary>
		public string SumSalesPrice
		{
			get { return _sumSalesPrice; }
			set { _sumSalesPrice = value; }
		}

		/// <summary>Transfer SumAdjustmentAmount </summary>
		public string SumAdjustmentAmount
		{
			get { return _sumAdjustmentAmount; }
			set { _sumAdjustmentAmount = value; }
		}

		/// <summary>Transfer SumDescription </summary>
		public string SumDescription
		{
			get { return _sumDescription; }
			set { _sumDescription = value; }
		}

		/// <summary>
		/// Called by ExtendedBInfo_V100.WriteExtendedInfo once per summary; proceedSummaryV100
		/// names the wrapper element.
		/// </summary>
		internal void WriteProceedSummary(XmlTextWriter journalNumber, string proceedSummaryV100)
		{
			journalNumber.WriteStartElement(proceedSummaryV100);
			// Each null field is skipped, while an empty string still yields an empty element.
			// Output order is fixed: code, adjustment code, cost basis, sales price, adjustment
			// amount, description.
			if (_form8949Code != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574229), _form8949Code);
			}
			if (_adjCode != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901569807), _adjCode);
			}
			if (_sumCostBasis != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901569853), _sumCostBasis);
			}
			if (_sumSalesPrice != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901569838), _sumSalesPrice);
			}
			if (_sumAdjustmentAmount != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901569729), _sumAdjustmentAmount);
			}
			if (_sumDescription != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901569777), _sumDescription);
			}
			// The wrapper is closed even when every field is null, so an empty summary still
			// writes an empty element.
			journalNumber.WriteEndElement();
		}
	}
}
