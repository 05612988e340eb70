using System;
using System.Xml;

using Aspose.Finance.Ofx;

namespace Aspose.Finance.Ofx {
	/// <summary>
	/// <p>Class for CreditCardAccount complex type.
	/// 
	/// <p>The following schema fragment specifies the expected content contained
	/// within this class.
	/// 
	/// <pre>
	/// &lt;complexType name="CreditCardAccount"&gt;
	///   &lt;complexContent&gt;
	///     &lt;restriction base="{http://www.w3.org/2001/XMLSchema}anyType"&gt;
	///       &lt;sequence&gt;
	///         &lt;element name="AccountId" type="{http://ofx.net/types/2003/04}AccountID"/&gt;
	///         &lt;element name="AccountKey" type="{http://ofx.net/types/2003/04}AccountID" minOccurs="0"/&gt;
	///       &lt;/sequence&gt;
	///     &lt;/restriction&gt;
	///   &lt;/complexContent&gt;
	/// &lt;/complexType&gt;
	/// </pre>
	/// </summary>
	public class CreditCardAccount : AbstractAccount {
		private string mAccountId;

		private string mAccountKey;

		/// <summary>
		/// Gets or sets the value of the accountId property.
		/// </summary>
		public string AccountId {
			get {
				return this.mAccountId;
			}
			set {
				this.mAccountId = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the accountKey property.
		/// </summary>
		public string AccountKey {
			get {
				return this.mAccountKey;
			}
			set {
				this.mAccountKey = value;
			}
		}

		public CreditCardAccount() {
		}

		#region Internal methods & Constructors
		/// <summary>
		/// Both ids are kept as raw text. An id whose element is absent stays null and is then left
		/// out when writing.
		/// </summary>
		internal CreditCardAccount(XmlNode rootNode) {
			foreach (XmlNode childNode in rootNode.ChildNodes) {
				if (childNode.LocalName.Equals("AccountId")) {
					mAccountId = childNode.InnerText;
				} else if (childNode.LocalName.Equals("AccountKey")) {
					mAccountKey = childNode.InnerText;
				}
			}
		}

		/// <summary>
		/// Writes only the ids that are not null, AccountId before AccountKey. If AccountId is null
		/// the required element is left out.
		/// </summary>
		internal void save(XmlTextWriter xmlWriter, string tagName) {
			xmlWriter.WriteStartElement(tagName);
			if (mAccountId != null) {
				xmlWriter.WriteElementString("AccountId", mAccountId);
			}
			if (mAccountKey != null) {
				xmlWriter.WriteElementString("AccountKey", mAccountKey);
			}

			xmlWriter.WriteEndElement();
		}
		#endregion
	}
}
