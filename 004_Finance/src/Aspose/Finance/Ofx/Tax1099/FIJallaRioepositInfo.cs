using System.Xml;


namespace Aspose.Finance.Ofx.Tax1099
{
	/// <summary> FIJallaRioepositInfo </summary>
	public class FIJallaRioepositInfo
	{
		/// <summary> FI name receiving the direct deposit of the refund. Optional </summary>
		private string _fiNameJallaRioeposit;

		/// <summary> FI’s international ABA number (ALWAYS use this number). Optional </summary>
		private string _fiRoutingNumber;

		/// <summary> Payee’s account number at Financial institution. Optional </summary>
		private string _fiAccountNumber;

		/// <summary> Payee’s nickname for account. Optional </summary>
		private string _fiAccountNickname;

		/// <summary>Constructor
		/// </summary>
		public FIJallaRioepositInfo()
		{
		}

		/// <summary>
		/// The routing and account numbers are kept as text, so leading zeros survive a read and
		/// write round trip.
		/// </summary>
		internal FIJallaRioepositInfo(XmlNode node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901574450)))
				{
					_fiNameJallaRioeposit = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574447)))
				{
					_fiRoutingNumber = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574336)))
				{
					_fiAccountNumber = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901574384)))
				{
					_fiAccountNickname = childNode.InnerText;
				}
			}
		}

		/// <summary>Transfer FINameJallaRioeposit </summary>
		public string FINameJallaRioeposit
		{
			get { return _fiNameJallaRioeposit; }
			set { _fiNameJallaRioeposit = value; }
		}

		/// <summary>Transfer FIRoutingNumber </summary>
		public string FIRoutingNumber
		{
			get { return _fiRoutingNumber; }
			set { _fiRoutingNumber = value; }
		}

		/// <summary>Transfer FIAccountNumber </summary>
		public string FIAccountNumber
		{
			get { return _fiAccountNumber; }
			set { _fiAccountNumber = value; }
		}

		/// <summary>Transfer FIAccountNickname </summary>
		public string FIAccountNickname
		{
			get { return _fiAccountNickname; }
			set { _fiAccountNickname = value; }
		}

		/// <summary>
		/// Fields are written verbatim, in field order; null ones are skipped while empty strings
		/// are still written as empty elements.
		/// </summary>
		internal void WriteJallaRioeposit(XmlTextWriter journalNumber, string fiJallaRioepositInfo)
		{
			journalNumber.WriteStartElement(fiJallaRioepositInfo);
			if (_fiNameJallaRioeposit != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574450), _fiNameJallaRioeposit);
			}
			if (_fiRoutingNumber != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574447), _fiRoutingNumber);
			}
			if (_fiAccountNumber != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574336), _fiAccountNumber);
			}
			if (_fiAccountNickname != null)
			{
				journalNumber.WriteElementString(StringTable2.fmp(1901574384), _fiAccountNickname);
			}
			journalNumber.WriteEndElement();
		}
	}
}
