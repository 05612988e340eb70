/*
 * Holds a sync token and a lost-synchronization flag, read from a node's TOKEN and LOSTSYNC
 * children and written back as the same elements. The token is written whenever it is non-null,
 * while LOSTSYNC appears only after it was parsed or assigned, tracked by a separate specified
 * flag.
 */
using System.Xml;

namespace Aspose.Finance.Ofx
{
	public class AbstractSyncResponse : AbstractResponse
	{
		#region Private Fields

		private string mTokenValue;

		private bool mLostSynchronizationValue;

		/// <summary>
		/// Nothing resets this flag, so assigning false still writes a LOSTSYNC element carrying
		/// false.
		/// </summary>
		private bool mLostSynchronizationSpecifiedValue;

		#endregion

		#region Constructor

		internal AbstractSyncResponse()
		{
		}

		#endregion

		#region Internal Constructor

		internal AbstractSyncResponse(XmlNode node)
		{
			foreach (XmlNode tmpNode in node.ChildNodes)
			{
				if (tmpNode.LocalName.Equals("TOKEN"))
				{
					mTokenValue = tmpNode.InnerText;
				}
				else if (tmpNode.LocalName.Equals("LOSTSYNC"))
				{
					mLostSynchronizationValue = InvariantFormatter.ParseBoolean(tmpNode.InnerText);
					mLostSynchronizationSpecifiedValue = true;
				}
			}
		}

		internal void WriteXml(XmlTextWriter textWriter)
		{
			if (mTokenValue != null)
			{
				textWriter.WriteElementString("TOKEN", mTokenValue);
			}
			if (mLostSynchronizationSpecifiedValue)
			{
				textWriter.WriteElementString("LOSTSYNC", InvariantFormatter.ToInvariantString(mLostSynchronizationValue));
			}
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
			}
		}

		public bool LostSynchronization
		{
			get
			{
				return mLostSynchronizationValue;
			}
			set
			{
				mLostSynchronizationValue = value;
				mLostSynchronizationSpecifiedValue = true;
			}
		}

		#endregion
	}
}
