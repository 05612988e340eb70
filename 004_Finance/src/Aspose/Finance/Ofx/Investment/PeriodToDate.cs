/*
 * Holds a period's start and end dates plus optional contribution, withdrawal and earnings groups,
 * read by scanning a node's children and written back as one XML element. Each member is written
 * only when it is non-null, so a default-constructed instance writes just an empty element under
 * the given name.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment 
{
	/// <summary>
	/// Period to date. Used to pass in period to date information to client.
	/// </summary>
	public class PeriodToDate
	{
		/// <summary>
		/// Dates are kept as raw text and nothing here checks the YYYYMMDD form, so whatever the
		/// source node held is written back unchanged.
		/// </summary>
		private string __StartDate;
		private string __EndDate;
		private Contributions __Contributions;
		private Withdrawals __Withdrawals;
		private Earnings __Earnings;


		/// <summary>
		/// Constructor
		/// </summary>
		public PeriodToDate() {}


		internal PeriodToDate(XmlNode pNode)
		{
			// Children are matched by local name only, and names not listed are ignored. A
			// repeated element overwrites the earlier value, so the last one wins.
			foreach(XmlNode oXmlNode in pNode.ChildNodes)
				if (oXmlNode.LocalName.Equals(XmlNodesEnum.StartDate.ToString()))
					__StartDate = oXmlNode.InnerText;
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.EndDate.ToString()))
					__EndDate = oXmlNode.InnerText;
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.Contributions.ToString()))
					__Contributions = new Contributions(oXmlNode);
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.Withdrawals.ToString()))
					__Withdrawals = new Withdrawals(oXmlNode);
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.Earnings.ToString()))
					__Earnings = new Earnings(oXmlNode);
		}


		/// <summary>
		/// YYYYMMDD
		/// </summary>
		public string StartDate
		{
			get{ return __StartDate; }
			set{ __StartDate = value; }
		}

		/// <summary>
		/// YYYYMMDD
		/// </summary>
		public string EndDate
		{
			get{ return __EndDate; }
			set{ __EndDate = value; }
		}

		public Contributions Contributions
		{
			get{ return __Contributions; }
			set{ __Contributions = value; }
		}

		public Withdrawals Withdrawals
		{
			get{ return __Withdrawals; }
			set{ __Withdrawals = value; }
		}

		public Earnings Earnings
		{
			get{ return __Earnings; }
			set{ __Earnings = value; }
		}


		internal void WritePeriodToDate(XmlTextWriter pStringBuilder, string pNodeName)
		{
			// Output order is fixed (dates, then contributions, withdrawals and earnings),
			// whatever order the input used.
			pStringBuilder.WriteStartElement(pNodeName);

			if (__StartDate!=null)
				pStringBuilder.WriteElementString(XmlNodesEnum.StartDate.ToString(),__StartDate);

			if (__EndDate!=null)
				pStringBuilder.WriteElementString(XmlNodesEnum.EndDate.ToString(),__EndDate);

			if (__Contributions!=null)
				__Contributions.WriteContributions(pStringBuilder,XmlNodesEnum.Contributions.ToString());

			if (__Withdrawals!=null)
				__Withdrawals.WriteXml(pStringBuilder,XmlNodesEnum.Withdrawals.ToString());

			if (__Earnings!=null)
				__Earnings.WriteEarnings(pStringBuilder,XmlNodesEnum.Earnings.ToString());


			pStringBuilder.WriteEndElement();
		}
	}
}
