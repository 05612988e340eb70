/*
 * Extends the common version fields with three optional enrollment objects and three flags. The
 * constructor reads the shared part through the base, then routes each child by name. The writer
 * emits WriteCore output, then any enrollment objects that are present, then all three flags. The
 * flags appear as false when they were never read or set.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	public class SignupMessageSetV1 : AbstractMessageSetVersion
	{
		private ClientEnroll clientEnroll;

		private WebEnroll webEnroll;

		private OtherEnroll otherEnroll;

		private bool changeUserInfo;

		private bool availableAccountStatus;

		private bool clientActivationRequest;

		public SignupMessageSetV1()
		{
		}

		internal SignupMessageSetV1(XmlNode node)
			: base(node)
		{
            // Children with unknown names are ignored, and a repeated element replaces the object
            // or value read before it.
            foreach (XmlNode child in node.ChildNodes)
			{
                if (child.LocalName.Equals(StringTable2.fmp(1901562766)))
				{
					clientEnroll = new ClientEnroll(child);
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901562787)))
				{
					webEnroll = new WebEnroll(child);
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901562707)))
				{
					otherEnroll = new OtherEnroll(child);
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901562693)))
				{
					changeUserInfo = InvariantFormatter.ParseBoolean(child.InnerText);
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901562743)))
				{
					availableAccountStatus = InvariantFormatter.ParseBoolean(child.InnerText);
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901562726)))
				{
                    clientActivationRequest = InvariantFormatter.ParseBoolean(child.InnerText);
                }
            }
		}

		public ClientEnroll ClientEnroll
		{
			get
			{
				return clientEnroll;
			}
			set
			{
				clientEnroll = value;
			}
		}

		public WebEnroll WebEnroll
		{
			get
			{
				return webEnroll;
			}
			set
			{
				webEnroll = value;
			}
		}

		public OtherEnroll OtherEnroll
		{
			get
			{
				return otherEnroll;
			}
			set
			{
				otherEnroll = value;
			}
		}

		public bool ChangeUserInfo
		{
			get
			{
				return changeUserInfo;
			}
			set
			{
				changeUserInfo = value;
			}
		}

		public bool AvailableAccountStatus
		{
			get
			{
				return availableAccountStatus;
			}
			set
			{
				availableAccountStatus = value;
			}
		}

		public bool ClientActivationRequest
		{
			get
			{
				return clientActivationRequest;
			}
			set
			{
				clientActivationRequest = value;
			}
		}

		internal void WriteSignupMessageSetV1(XmlTextWriter writer, string elementName)
		{
            writer.WriteStartElement(elementName);
            WriteCore(writer);
			// Each enrollment object writes its own element under the key the constructor reads,
			// and a null one is skipped entirely.
			if (clientEnroll != null)
			{
                clientEnroll.WriteEnroll(writer, StringTable2.fmp(1901562766));
            }
			if (webEnroll != null)
			{
                webEnroll.WriteWebEnroll(writer, StringTable2.fmp(1901562787));
            }
			if (otherEnroll != null)
			{
                otherEnroll.WriteOtherEnroll(writer, StringTable2.fmp(1901562707));
            }
            // The three flags have no presence tracking, so they are always written, false by
            // default.
            writer.WriteElementString(StringTable2.fmp(1901562693), InvariantFormatter.ToInvariantString(changeUserInfo));
            writer.WriteElementString(StringTable2.fmp(1901562743), InvariantFormatter.ToInvariantString(availableAccountStatus));
            writer.WriteElementString(StringTable2.fmp(1901562726), InvariantFormatter.ToInvariantString(clientActivationRequest));
            writer.WriteEndElement();
		}
    }
}
