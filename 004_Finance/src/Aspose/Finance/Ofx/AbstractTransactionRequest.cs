/*
 * Carries a transaction's unique id, client cookie and authorization number, read from TRNUID,
 * CLTCOOKIE and AUTHNUMBER child elements and written back in that fixed order. Each value is
 * written only when non-null, so setting a property to null drops its element.
 */
using System.Xml;

namespace Aspose.Finance.Ofx
{
	public class AbstractTransactionRequest : AbstractRequest
	{
		#region Private Fields

		private string mTransactionUniqueIdValue;

		private string mClientCookieValue;

		private string mTransactionAuthorizationNumberValue;

		#endregion

		#region Constructor

		internal AbstractTransactionRequest()
		{
		}

		#endregion

		#region Internal Constructor

		internal AbstractTransactionRequest(XmlNode node)
		{
			// Other children are skipped, and a repeated element overwrites the value read
			// earlier.
			foreach (XmlNode tmpNode in node.ChildNodes)
			{
				if (tmpNode.LocalName.Equals("TRNUID"))
				{
					mTransactionUniqueIdValue = tmpNode.InnerText;
				}
				else if (tmpNode.LocalName.Equals("CLTCOOKIE"))
				{
					mClientCookieValue = tmpNode.InnerText;
				}
				else if (tmpNode.LocalName.Equals("AUTHNUMBER"))
				{
					mTransactionAuthorizationNumberValue = tmpNode.InnerText;
				}
			}
		}

		/// <summary>
		/// Only child elements are written here; the enclosing element is opened and closed outside
		/// this method.
		/// </summary>
		internal void WriteXml(XmlTextWriter textWriter)
		{
			if (mTransactionUniqueIdValue != null)
			{
				textWriter.WriteElementString("TRNUID", mTransactionUniqueIdValue);
			}
			if (mClientCookieValue != null)
			{
				textWriter.WriteElementString("CLTCOOKIE", mClientCookieValue);
			}
			if (mTransactionAuthorizationNumberValue != null)
			{
				textWriter.WriteElementString("AUTHNUMBER", mTransactionAuthorizationNumberValue);
			}
		}

		#endregion

		#region Public Properties

		public string TransactionUniqueId
		{
			get
			{
				return mTransactionUniqueIdValue;
			}
			set
			{
				mTransactionUniqueIdValue = value;
			}
		}

		public string ClientCookie
		{
			get
			{
				return mClientCookieValue;
			}
			set
			{
				mClientCookieValue = value;
			}
		}

		public string TransactionAuthorizationNumber
		{
			get
			{
				return mTransactionAuthorizationNumberValue;
			}
			set
			{
				mTransactionAuthorizationNumberValue = value;
			}
		}

		#endregion
	}
}
