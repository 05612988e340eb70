using System;
using System.Xml;
namespace Aspose.Finance.Ofx.InterTransfer
{
	/// <summary>
	/// Represents AbstractRecurringInterResponse Class. It holds the server ID of a recurring funds transfer.
	/// </summary>
	public abstract class AbstractRecurringInterResponse
	{
		/// <summary>
		/// Constructor of AbstractRecurringInterResponse Class
		/// </summary>
		internal AbstractRecurringInterResponse()
		{
		}

		/// <summary>
		/// Constructor of AbstractRecurringInterResponse Class
		/// </summary>
		/// <param name="n">XMLNode n</param>
		internal AbstractRecurringInterResponse(XmlNode n)
		{
			// Only the recurring server ID child is read. If it is absent, the ID stays null.
			foreach (XmlNode child in n.ChildNodes)
			{
				if (child.LocalName.Equals(StringTable2.fmp(1901578551)))
					this.recurringServerId = child.InnerText;
			}
		}

		/// <summary>
		/// Gets or sets the server ID of the recurring funds transfer
		/// </summary>
		/// <value>RecurringServerId</value>
		public string RecurringServerId
		{
			get
			{
				return recurringServerId;
			}
			set
			{
				recurringServerId = value;
			}
		}

		/// <summary>
		/// This writes only the ID element, with no wrapper. The caller must already have opened
		/// the enclosing element.
		/// </summary>
		internal void WriteRecurringServerId(XmlTextWriter xtw)
		{
			if (this.recurringServerId != null)
				xtw.WriteElementString(StringTable2.fmp(1901578551), this.recurringServerId);
		}
		private string recurringServerId;
	}
}
