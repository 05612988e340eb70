/*
 * Holds an estimated payoff balance and its as-of date as raw text and moves them between an XML
 * node and objects. LoanClosing reads and writes its payoff part through the internal constructor
 * and WriteEstimatedPayoff.
 */
using System;

namespace Aspose.Finance.Ofx.Loan
{
	public class EstimatedPayoff
	{
		private String _estimatedPayoffBalance;

		private String _dateAsOf;

		public EstimatedPayoff()
		{
		}

		/// <summary>
		/// Unknown children are skipped, and a repeated name keeps the last text.
		/// </summary>
		internal EstimatedPayoff(System.Xml.XmlNode messageRootNode)
		{
			foreach (System.Xml.XmlNode childNode in messageRootNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901564686)))
				{
					this._estimatedPayoffBalance = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901579202)))
				{
					this._dateAsOf = childNode.InnerText;
				}
			}
		}

		public String EstimatedPayoffBalance
		{
			get
			{
				return this._estimatedPayoffBalance; 
			}

			set
			{
				 this._estimatedPayoffBalance = value; 
			}
		}
		
		public String DateAsOf
		{
			get
			{
				return this._dateAsOf; 
			}

			set
			{
				 this._dateAsOf = value; 
			}
		}

        /// <summary>
        /// Writes the balance and then the date, each only when non-null; with both null, an empty
        /// element is still emitted.
        /// </summary>
        internal void WriteEstimatedPayoff(System.Xml.XmlTextWriter writer, String nodeName)
		{
			writer.WriteStartElement(nodeName);
			
			if (this._estimatedPayoffBalance != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901564686), this._estimatedPayoffBalance);
			}
			
			if (this._dateAsOf != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579202), this._dateAsOf);
			}
			
			writer.WriteEndElement();
		}
	}
}
