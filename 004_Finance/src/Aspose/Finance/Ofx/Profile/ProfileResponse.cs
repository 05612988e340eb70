/*
 * Models a response that carries a set of message sets, a list of sign-on descriptions and a block
 * of contact text fields. The internal constructor dispatches each child element by local name to
 * the matching field or nested type, and WriteProfileResponse writes the same elements back. On
 * output it skips every null field and an empty sign-on list. Each element uses the same fmp key
 * for reading and writing, so the two directions must change together. Nested objects parse and
 * write themselves through MessageSetList and SignonInfo.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	public class ProfileResponse
	{
		private MessageSetList messageSetList;

		/// <summary>
		/// Created lazily by the SignonInfos getter. It stays null until it is read or assigned,
		/// and the writer relies on that to leave out the wrapper element.
		/// </summary>
		private List<SignonInfo> signonInfos;

		private string profileUpdateDate;

		private string fiName;

		private string address1;

		private string address2;

		private string address3;

		private string city;

		private string state;

		private string postalCode;

		private string country;

		private string customerServicePhone;

		private string technicalSupportPhone;

		private string faxPhone;

		private string url;

		private string email;

		public ProfileResponse()
		{
		}

		/// <summary>
		/// Each branch ends with continue, so a child fills at most one field. Names that match no
		/// key are ignored, and a repeated scalar element leaves only its last value.
		/// </summary>
		internal ProfileResponse(XmlNode node)
		{
            foreach(XmlNode child in node.ChildNodes)
			{
                if (child.LocalName.Equals(StringTable2.fmp(1901563271)))
				{
					// The whole child node is handed to MessageSetList, which parses its own
					// contents; a second such child replaces the first object.
					messageSetList = new MessageSetList(child);
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901563318)))
				{
                    // The sign-on wrapper is not kept as an object of its own. Only children with
                    // the expected item name become SignonInfo entries, in document order, and
                    // anything else inside the wrapper is dropped.
                    foreach (XmlNode signonNode in child.ChildNodes)
					{
                        if (signonNode.LocalName.Equals(StringTable2.fmp(1901563309)))
						{
							// Goes through the property rather than the field, so the list is
							// created on the first item. A wrapper holding two items gives a list
							// with Count 2.
							SignonInfos.Add(new SignonInfo(signonNode));
						}
					}
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901563286)))
				{
					profileUpdateDate = child.InnerText;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901563228)))
				{
					fiName = child.InnerText;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901579695)))
				{
					address1 = child.InnerText;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901579611)))
				{
					address2 = child.InnerText;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901579591)))
				{
					address3 = child.InnerText;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901579635)))
				{
					city = child.InnerText;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901579644)))
				{
					state = child.InnerText;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901579624)))
				{
					postalCode = child.InnerText;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901579547)))
				{
					country = child.InnerText;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901563211)))
				{
					customerServicePhone = child.InnerText;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901563257)))
				{
					technicalSupportPhone = child.InnerText;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901563239)))
				{
					faxPhone = child.InnerText;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901586052)))
				{
					url = child.InnerText;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901579559)))
				{
					email = child.InnerText;
				}
			}
		}

		public MessageSetList MessageSetList
		{
			get
			{
				return messageSetList;
			}
			set
			{
				messageSetList = value;
			}
		}

		/// <summary>
		/// On first read, returns a new empty list when none exists, so callers can add to it
		/// directly. Assigning null puts it back into that state.
		/// </summary>
		public List<SignonInfo> SignonInfos
		{
			get
			{
				if (signonInfos == null)
				{
					signonInfos = new List<SignonInfo>();
				}
				return signonInfos;
			}
			set
			{
				signonInfos = value;
			}
		}

		public string ProfileUpdateDate
		{
			get
			{
				return profileUpdateDate;
			}
			set
			{
				profileUpdateDate = value;
			}
		}

		public string FIName
		{
			get
			{
				return fiName;
			}
			set
			{
				fiName = value;
			}
		}

		public string Address1
		{
			get
			{
				return address1;
			}
			set
			{
				address1 = value;
			}
		}

		public string Address2
		{
			get
			{
				return address2;
			}
			set
			{
				address2 = value;
			}
		}

		public string Address3
		{
			get
			{
				return address3;
			}
			set
			{
				address3 = value;
			}
		}

		public string City
		{
			get
			{
				return city;
			}
			set
			{
				city = value;
			}
		}

		public string State
		{
			get
			{
				return state;
			}
			set
			{
				state = value;
			}
		}

		public string PostalCode
		{
			get
			{
				return postalCode;
			}
			set
			{
				postalCode = value;
			}
		}

		public string Country
		{
			get
			{
				return country;
			}
			set
			{
				country = value;
			}
		}

		public string CustomerServicePhone
		{
			get
			{
				return customerServicePhone;
			}
			set
			{
				customerServicePhone = value;
			}
		}

		public string TechnicalSupportPhone
		{
			get
			{
				return technicalSupportPhone;
			}
			set
			{
				technicalSupportPhone = value;
			}
		}

		public string FaxPhone
		{
			get
			{
				return faxPhone;
			}
			set
			{
				faxPhone = value;
			}
		}

		public string Url
		{
			get
			{
				return url;
			}
			set
			{
				url = value;
			}
		}

		public string Email
		{
			get
			{
				return email;
			}
			set
			{
				email = value;
			}
		}

		/// <summary>
		/// Writes the outer element first, then the message sets, the sign-on list and the text
		/// fields, in an order that mirrors the constructor's keys. A null field writes nothing, so
		/// a fresh response produces only the empty outer element.
		/// </summary>
		internal void WriteProfileResponse(XmlTextWriter writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			// MessageSetList writes its own element under the key passed here, which matches the
			// one the constructor looks for.
			if (messageSetList != null)
			{
                messageSetList.WriteMessageSets(writer, StringTable2.fmp(1901563271));
            }
			// An empty list is treated like a null one, so no empty wrapper element is produced.
			if (signonInfos != null && signonInfos.Count > 0)
			{
                writer.WriteStartElement(StringTable2.fmp(1901563318));
                foreach (SignonInfo signonInfo in signonInfos)
				{
                    signonInfo.WriteSignonInfo(writer, StringTable2.fmp(1901563309));
                }
                writer.WriteEndElement();
            }
			// Text values are written exactly as stored, with no formatting or checking. An empty
			// string still produces an element, while null produces none.
			if (profileUpdateDate != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901563286), profileUpdateDate);
            }
			if (fiName != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901563228), fiName);
            }
			if (address1 != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901579695), address1);
            }
			if (address2 != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901579611), address2);
            }
			if (address3 != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901579591), address3);
            }
			if (city != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901579635), city);
            }
			if (state != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901579644), state);
            }
			if (postalCode != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901579624), postalCode);
            }
			if (country != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901579547), country);
            }
			if (customerServicePhone != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901563211), customerServicePhone);
            }
			if (technicalSupportPhone != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901563257), technicalSupportPhone);
            }
			if (faxPhone != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901563239), faxPhone);
            }
			if (url != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901586052), url);
            }
			if (email != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901579559), email);
            }
			writer.WriteEndElement();
		}
    }
}
