/*
 * Describes one sign-on realm's rules: length limits kept as text, a character class, several
 * password flags, credential labels, and token and challenge options. The constructor matches each
 * child by local name into its field, and the writer reproduces the fields in one fixed order.
 * Five of the booleans have companion "Set" markers that the constructor and the setters raise, so
 * the writer can tell an explicit false from an absent element. The other five booleans and the
 * character type are always written.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	public class SignonInfo
	{
		private string signonRealm;

		/// <summary>
		/// Kept as raw text rather than a number, so any content, non-numeric text included, passes
		/// through unchanged.
		/// </summary>
		private string min;

		private string max;

		/// <summary>
		/// Holds the enum's default value when the element is missing, and that value is still
		/// written out.
		/// </summary>
		private CharTypeEnum charType;

		/// <summary>
		/// These five booleans have no presence marker, so a missing element reads as false and is
		/// written back as false.
		/// </summary>
		private bool caseSensitive;

		private bool special;

		private bool spaces;

		private bool pinch;

		private bool changePinFirst;

		private string userCredential1Label;

		private string userCredential2Label;

		private bool clientuidRequire;

		/// <summary>
		/// Becomes true only when the element is read or the setter runs. Nothing here sets it back
		/// to false, so once raised the element stays in every later output.
		/// </summary>
		private bool clientuidRequireSet;

		private bool authTokenFirst;

		private bool authTokenFirstSet;

		private string authTokenLabel;

		private string authTokenInfoUrl;

		private bool mfaChallengeSupport;

		private bool mfaChallengeSupportSet;

		private bool mfaChallengeFirst;

		private bool mfaChallengeFirstSet;

		private bool accessTokenRequire;

		private bool accessTokenRequireSet;

		public SignonInfo()
		{
		}

		/// <summary>
		/// Every branch ends with continue, so each child feeds one field. Unknown names are
		/// skipped, and a repeated element keeps its last value.
		/// </summary>
		internal SignonInfo(XmlNode node)
		{
            foreach (XmlNode child in node.ChildNodes)
			{
                if (child.LocalName.Equals(StringTable2.fmp(1901559905)))
				{
					signonRealm = child.InnerText;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901563096)))
				{
					min = child.InnerText;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901563074)))
				{
					max = child.InnerText;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901563084)))
				{
					// Enum.Parse throws for text that names no CharTypeEnum member, which ends
					// construction of the whole sign-on entry.
					charType = (CharTypeEnum)Enum.Parse(typeof(CharTypeEnum), child.InnerText);
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901563133)))
				{
					caseSensitive = InvariantFormatter.ParseBoolean(child.InnerText);
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901563115)))
				{
					special = InvariantFormatter.ParseBoolean(child.InnerText);
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901563033)))
				{
					spaces = InvariantFormatter.ParseBoolean(child.InnerText);
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901563012)))
				{
					pinch = InvariantFormatter.ParseBoolean(child.InnerText);
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901563056)))
				{
					changePinFirst = InvariantFormatter.ParseBoolean(child.InnerText);
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901563042)))
				{
					userCredential1Label = child.InnerText;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901562969)))
				{
					userCredential2Label = child.InnerText;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901562956)))
				{
					clientuidRequire = InvariantFormatter.ParseBoolean(child.InnerText);
					// Marks the value as present, so WriteSignonInfo emits it even when the
					// element parsed to false.
					clientuidRequireSet = true;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901562977)))
				{
					authTokenFirst = InvariantFormatter.ParseBoolean(child.InnerText);
					authTokenFirstSet = true;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901562900)))
				{
					authTokenLabel = child.InnerText;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901562891)))
				{
					authTokenInfoUrl = child.InnerText;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901562912)))
				{
					mfaChallengeSupport = InvariantFormatter.ParseBoolean(child.InnerText);
					mfaChallengeSupportSet = true;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901562841)))
				{
					mfaChallengeFirst = InvariantFormatter.ParseBoolean(child.InnerText);
					mfaChallengeFirstSet = true;
					continue;
				}
                if (child.LocalName.Equals(StringTable2.fmp(1901562865)))
				{
					accessTokenRequire = InvariantFormatter.ParseBoolean(child.InnerText);
					accessTokenRequireSet = true;
				}
			}
		}

		public string SignonRealm
		{
			get
			{
				return signonRealm;
			}
			set
			{
				signonRealm = value;
			}
		}

		public string Min
		{
			get
			{
				return min;
			}
			set
			{
				min = value;
			}
		}

		public string Max
		{
			get
			{
				return max;
			}
			set
			{
				max = value;
			}
		}

		public CharTypeEnum CharType
		{
			get
			{
				return charType;
			}
			set
			{
				charType = value;
			}
		}

		public bool CaseSensitive
		{
			get
			{
				return caseSensitive;
			}
			set
			{
				caseSensitive = value;
			}
		}

		public bool Special
		{
			get
			{
				return special;
			}
			set
			{
				special = value;
			}
		}

		public bool Spaces
		{
			get
			{
				return spaces;
			}
			set
			{
				spaces = value;
			}
		}

		public bool Pinch
		{
			get
			{
				return pinch;
			}
			set
			{
				pinch = value;
			}
		}

		public bool ChangePinFirst
		{
			get
			{
				return changePinFirst;
			}
			set
			{
				changePinFirst = value;
			}
		}

		public string UserCredential1Label
		{
			get
			{
				return userCredential1Label;
			}
			set
			{
				userCredential1Label = value;
			}
		}

		public string UserCredential2Label
		{
			get
			{
				return userCredential2Label;
			}
			set
			{
				userCredential2Label = value;
			}
		}

		public bool ClientuidRequire
		{
			get
			{
				return clientuidRequire;
			}
			// Assigning any value, false included, makes the element appear in the output.
			set
			{
				clientuidRequire = value;
				clientuidRequireSet = true;
			}
		}

		public bool AuthTokenFirst
		{
			get
			{
				return authTokenFirst;
			}
			set
			{
				authTokenFirst = value;
				authTokenFirstSet = true;
			}
		}

		public string AuthTokenLabel
		{
			get
			{
				return authTokenLabel;
			}
			set
			{
				authTokenLabel = value;
			}
		}

		public string AuthTokenInfoUrl
		{
			get
			{
				return authTokenInfoUrl;
			}
			set
			{
				authTokenInfoUrl = value;
			}
		}

		public bool MFAChallengeSupport
		{
			get
			{
				return mfaChallengeSupport;
			}
			set
			{
				mfaChallengeSupport = value;
				mfaChallengeSupportSet = true;
			}
		}

		public bool MFAChallengeFirst
		{
			get
			{
				return mfaChallengeFirst;
			}
			set
			{
				mfaChallengeFirst = value;
				mfaChallengeFirstSet = true;
			}
		}

		public bool AccessTokenRequire
		{
			get
			{
				return accessTokenRequire;
			}
			set
			{
				accessTokenRequire = value;
				accessTokenRequireSet = true;
			}
		}

		/// <summary>
		/// Writes the optional strings only when they are non-null, always writes the character
		/// type and the five untracked flags, and writes each tracked flag only when its marker is
		/// set. For example, a fresh instance with only MFAChallengeSupport set to false produces
		/// the character type, the five flags and one challenge-support element holding false. It
		/// produces no client-id, auth-token or other challenge elements.
		/// </summary>
		internal void WriteSignonInfo(XmlTextWriter writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			if (signonRealm != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901559905), signonRealm);
            }
			if (min != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901563096), min);
            }
			if (max != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901563074), max);
            }
            // Always written. An untouched field yields the name of CharTypeEnum's zero value, if
            // the enum defines one.
            writer.WriteElementString(StringTable2.fmp(1901563084), Enum.GetName(typeof(CharTypeEnum), charType));
            writer.WriteElementString(StringTable2.fmp(1901563133), InvariantFormatter.ToInvariantString(caseSensitive));
            writer.WriteElementString(StringTable2.fmp(1901563115), InvariantFormatter.ToInvariantString(special));
            writer.WriteElementString(StringTable2.fmp(1901563033), InvariantFormatter.ToInvariantString(spaces));
            writer.WriteElementString(StringTable2.fmp(1901563012), InvariantFormatter.ToInvariantString(pinch));
            writer.WriteElementString(StringTable2.fmp(1901563056), InvariantFormatter.ToInvariantString(changePinFirst));
			if (userCredential1Label != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901563042), userCredential1Label);
            }
			if (userCredential2Label != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901562969), userCredential2Label);
            }
			// Tests the marker, not the value, so false is written only when it was explicitly
			// supplied.
			if (clientuidRequireSet)
			{
                writer.WriteElementString(StringTable2.fmp(1901562956), InvariantFormatter.ToInvariantString(clientuidRequire));
            }
			if (authTokenFirstSet)
			{
                writer.WriteElementString(StringTable2.fmp(1901562977), InvariantFormatter.ToInvariantString(authTokenFirst));
            }
			if (authTokenLabel != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901562900), authTokenLabel);
            }
			if (authTokenInfoUrl != null)
			{
                writer.WriteElementString(StringTable2.fmp(1901562891), authTokenInfoUrl);
            }
			if (mfaChallengeSupportSet)
			{
                writer.WriteElementString(StringTable2.fmp(1901562912), InvariantFormatter.ToInvariantString(mfaChallengeSupport));
            }
			if (mfaChallengeFirstSet)
			{
                writer.WriteElementString(StringTable2.fmp(1901562841), InvariantFormatter.ToInvariantString(mfaChallengeFirst));
            }
			if (accessTokenRequireSet)
			{
                writer.WriteElementString(StringTable2.fmp(1901562865), InvariantFormatter.ToInvariantString(accessTokenRequire));
			}
			writer.WriteEndElement();
		}
    }
}
