using System;
using System.Xml;
namespace Aspose.Finance.Ofx
{
	/// <summary>
	/// Represents the transaction inclusion options of the OFX.
	///</summary>
	public class IncTransaction
	{
		///<summary>
		///IncTransaction Class Default Constructor
		///</summary>
		public IncTransaction()
		{
		}
		/// <summary>
		/// Parameterized Constructor of IncTransaction Class. 
		/// Represents XML node in the IncTransaction Class. Initializes all the required variable of IncTransaction Class.  
        /// </summary>
		///<param name="n">XML node</param> 
		internal IncTransaction(XmlNode n)
		{
			// The dates are kept as raw text. Include stays false unless its element is present.
			foreach (XmlNode child in n.ChildNodes)
			{
				if (child.LocalName.Equals(StringTable2.fmp(1901590408)))
					this.startDate = child.InnerText;
				else if (child.LocalName.Equals(StringTable2.fmp(1901590454)))
					this.endDate = child.InnerText;
				else if (child.LocalName.Equals(StringTable2.fmp(1901585484)))
					this.include = InvariantFormatter.ParseBoolean(child.InnerText);
			}
		}
		/// <summary>
		/// Represents the property to Get or Set the StartDate.
		/// </summary>
		/// <value>StartDate.</value>
		public string StartDate
		{
			get
			{
				return startDate;
			}
			set
			{
				startDate = value;
			}
		}
		/// <summary>
		/// Represents the property to Get or Set the EndDate.
		/// </summary>
		/// <value>EndDate.</value>
		public string EndDate
		{
			get
			{
				return endDate;
			}
			set
			{
				endDate = value;
			}
		}
		/// <summary>
		/// Represents the property to Get or Set the Include details.
		/// </summary>
		/// <value>Include details.</value>
		public bool Include
		{
			get
			{
				return include;
			}
			set
			{
				include = value;
			}
		}
		/// <summary>
		/// The dates are written only when non-null, but include is always written, so a missing
		/// include flag comes back out as false.
		/// </summary>
		internal void WriteElement(XmlTextWriter xtw, string name)
		{
			xtw.WriteStartElement(name);
			if (this.startDate != null)
				xtw.WriteElementString(StringTable2.fmp(1901590408), this.startDate);
			if (this.endDate != null)
				xtw.WriteElementString(StringTable2.fmp(1901590454), this.endDate);
			xtw.WriteElementString(StringTable2.fmp(1901585484), InvariantFormatter.ToInvariantString(this.include));
			xtw.WriteEndElement();
		}
		private string startDate;
		private string endDate;
		private bool include;
	}
}
