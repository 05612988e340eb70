/*
 * Stores sync request options and reads and writes them as child elements. Token, TokenOnly and
 * Refresh are mutually exclusive: parsing one of their elements or setting one of their properties
 * marks that one as specified and clears the other two flags, so WriteXml emits at most one of
 * them. RejectIfMisssing has no flag and is written every time.
 */
using System.Xml;

namespace Aspose.Finance.Ofx
{
	public abstract class AbstractSyncRequest : AbstractRequest
	{
		#region Private Fields

		private string mTokenValue;

		/// <summary>
		/// The three specified flags record which exclusive choice is active; clearing a flag keeps
		/// the old value in its field, it is just no longer written.
		/// </summary>
		private bool mTokenSpecifiedValue;

		private bool mTokenOnlyValue;

		private bool mTokenOnlySpecifiedValue;

		private bool mRefreshValue;

		private bool mRefreshSpecifiedValue;

		private bool rejectIfMisssingValueField;

		#endregion

		#region Constructor

		internal AbstractSyncRequest()
		{
		}

		#endregion

		#region Internal Constructor

		/// <summary>
		/// Children are read in document order, so when several exclusive elements appear the last
		/// wins; for example TOKEN followed by REFRESH leaves only REFRESH specified. Unrecognised
		/// elements are ignored.
		/// </summary>
		internal AbstractSyncRequest(XmlNode node)
		{
			foreach (XmlNode tmpNode in node.ChildNodes)
			{
				if (tmpNode.LocalName.Equals("TOKEN"))
				{
					mTokenValue = tmpNode.InnerText;
					mTokenSpecifiedValue = true;
					mTokenOnlySpecifiedValue = false;
					mRefreshSpecifiedValue = false;
				}
				else if (tmpNode.LocalName.Equals("TOKENONLY"))
				{
					mTokenOnlyValue = InvariantFormatter.ParseBoolean(tmpNode.InnerText);
					mTokenSpecifiedValue = false;
					mTokenOnlySpecifiedValue = true;
					mRefreshSpecifiedValue = false;
				}
				else if (tmpNode.LocalName.Equals("REFRESH"))
				{
					mRefreshValue = InvariantFormatter.ParseBoolean(tmpNode.InnerText);
					mTokenSpecifiedValue = false;
					mTokenOnlySpecifiedValue = false;
					mRefreshSpecifiedValue = true;
				}
				else if (tmpNode.LocalName.Equals("REJECTIFMISSING"))
				{
					rejectIfMisssingValueField = InvariantFormatter.ParseBoolean(tmpNode.InnerText);
				}
			}
		}

		internal void WriteXml(XmlTextWriter textWriter)
		{
			// A token that is specified but null writes nothing, so no element of the exclusive
			// group appears at all.
			if (mTokenSpecifiedValue)
			{
				if (mTokenValue != null)
				{
					textWriter.WriteElementString("TOKEN", mTokenValue);
				}
			}
			if (mTokenOnlySpecifiedValue)
			{
				textWriter.WriteElementString("TOKENONLY", InvariantFormatter.ToInvariantString(mTokenOnlyValue));
			}
			if (mRefreshSpecifiedValue)
			{
				textWriter.WriteElementString("REFRESH", InvariantFormatter.ToInvariantString(mRefreshValue));
			}

			// Written even if never set, in which case it carries the default false.
			textWriter.WriteElementString("REJECTIFMISSING", InvariantFormatter.ToInvariantString(rejectIfMisssingValueField));
		}

		#endregion

		#region Public Properties

		public string Token
		{
			get
			{
				return mTokenValue;
			}
			set
			{
				mTokenValue = value;
				mTokenSpecifiedValue = true;
				mTokenOnlySpecifiedValue = false;
				mRefreshSpecifiedValue = false;
			}
		}

		public bool TokenOnly
		{
			get
			{
				return mTokenOnlyValue;
			}
			set
			{
				mTokenOnlyValue = value;
				mTokenSpecifiedValue = false;
				mTokenOnlySpecifiedValue = true;
				mRefreshSpecifiedValue = false;
			}
		}

		public bool Refresh
		{
			get
			{
				return mRefreshValue;
			}
			set
			{
				mRefreshValue = value;
				mTokenSpecifiedValue = false;
				mTokenOnlySpecifiedValue = false;
				mRefreshSpecifiedValue = true;
			}
		}

		public bool RejectIfMisssing
		{
			get
			{
				return rejectIfMisssingValueField;
			}
			set
			{
				rejectIfMisssingValueField = value;
			}
		}

		#endregion
	}
}
