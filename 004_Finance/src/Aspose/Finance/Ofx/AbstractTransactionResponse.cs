/*
 * Holds a transaction response's unique id, Status and client cookie, parsed from TRNUID, STATUS
 * and CLTCOOKIE children and written back in that order, each only when non-null.
 */
using System.Xml;

namespace Aspose.Finance.Ofx
{
	public class AbstractTransactionResponse : AbstractResponse
	{
		#region Private Fields

		private string mTransactionUniqueIdValue;

		private Status mStatusValue;

		private string mClientCookie;

		#endregion

		#region Constructor

		internal AbstractTransactionResponse()
		{
		}

		#endregion

		#region Internal Constructor

		internal AbstractTransactionResponse(XmlNode node)
		{
			foreach (XmlNode tmpNode in node.ChildNodes)
			{
				if (tmpNode.LocalName.Equals("TRNUID"))
				{
					mTransactionUniqueIdValue = tmpNode.InnerText;
				}
				else if (tmpNode.LocalName.Equals("STATUS"))
				{
					// The whole STATUS node is handed to Status for parsing, unlike the plain-text
					// fields.
					mStatusValue = new Status(tmpNode);
				}
				else if (tmpNode.LocalName.Equals("CLTCOOKIE"))
				{
					mClientCookie = tmpNode.InnerText;
				}
			}
		}

		/// <summary>
		/// Writes child elements only; the enclosing element is left to the caller.
		/// </summary>
		internal void WriteXml(XmlTextWriter textWriter)
		{
			if (mTransactionUniqueIdValue != null)
			{
				textWriter.WriteElementString("TRNUID", mTransactionUniqueIdValue);
			}
			if (mStatusValue != null)
			{
				// Status writes its own element under the tag passed here, rather than a plain
				// element string.
				mStatusValue.WriteXml(textWriter, "STATUS");
			}
			if (mClientCookie != null)
			{
				textWriter.WriteElementString("CLTCOOKIE", mClientCookie);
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

		public Status Status
		{
			get
			{
				return mStatusValue;
			}
			set
			{
				mStatusValue = value;
			}
		}

		public string ClientCookie
		{
			get
			{
				return mClientCookie;
			}
			set
			{
				mClientCookie = value;
			}
		}

		#endregion
	}
}
