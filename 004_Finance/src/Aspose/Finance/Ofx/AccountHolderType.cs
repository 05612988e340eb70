/*
 * Models an account holder's name, address, phones, email and holder type, read from a node's
 * child elements and written back inside a wrapper element whose tag the caller supplies. String
 * fields pass through unchanged and are omitted when null. HolderType is kept as a HolderTypeEnum
 * plus a flag recording whether it was parsed or assigned, because an enum field cannot be null.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx
{
	public class AccountHolderType
	{
		#region Constructor

		public AccountHolderType()
		{
		}

		#endregion

		#region Internal Constructor

		/// <summary>
		/// Children are matched by exact, case-sensitive local name; unrecognised elements are
		/// ignored and a repeated element overwrites the value read earlier.
		/// </summary>
		internal AccountHolderType(XmlNode node)
		{
			foreach (XmlNode tmpNode in node.ChildNodes)
			{
				if (tmpNode.LocalName.Equals("FIRSTNAME"))
				{
					mFirstNameValue = tmpNode.InnerText;
				}
				else if (tmpNode.LocalName.Equals("MIDDLENAME"))
				{
					mMiddleNameValue = tmpNode.InnerText;
				}
				else if (tmpNode.LocalName.Equals("LASTNAME"))
				{
					mLastNameValue = tmpNode.InnerText;
				}
				else if (tmpNode.LocalName.Equals("ADDR1"))
				{
					mAddress1Value = tmpNode.InnerText;
				}
				else if (tmpNode.LocalName.Equals("ADDR2"))
				{
					mAddress2Value = tmpNode.InnerText;
				}
				else if (tmpNode.LocalName.Equals("ADDR3"))
				{
					mAddress3Value = tmpNode.InnerText;
				}
				else if (tmpNode.LocalName.Equals("CITY"))
				{
					mCityValue = tmpNode.InnerText;
				}
	
				else if (tmpNode.LocalName.Equals("STATE"))
				{
					mStateValue = tmpNode.InnerText;
				}
				else if (tmpNode.LocalName.Equals("POSTALCODE"))
				{
					mPostalCodeValue = tmpNode.InnerText;
				}
				else if (tmpNode.LocalName.Equals("COUNTRY"))
				{
					mCountryValue = tmpNode.InnerText;
				}
				else if (tmpNode.LocalName.Equals("DAYPHONE"))
				{
					mDayPhoneValue = tmpNode.InnerText;
				}
				else if (tmpNode.LocalName.Equals("EVEPHONE"))
				{
					mEveningPhoneValue = tmpNode.InnerText;
				}
				else if (tmpNode.LocalName.Equals("EMAIL"))
				{
					mEmailValue = tmpNode.InnerText;
				}
				else if (tmpNode.LocalName.Equals("HOLDERTYPE"))
				{
					// HOLDERTYPE text must match a HolderTypeEnum member name exactly, since
					// Enum.Parse here is case-sensitive; any other text throws ArgumentException,
					// which escapes the constructor.
					mHolderTypeSpecifiedValue = true;
					mHolderTypeValue = (HolderTypeEnum) Enum.Parse(typeof(HolderTypeEnum), tmpNode.InnerText);
				}
			}
		}

		/// <summary>
		/// preTag names the wrapper element, so the same holder can be written under different
		/// parent tags; children follow this fixed order regardless of the order they were read in.
		/// </summary>
		internal void WriteXml(XmlTextWriter textWriter, string preTag)
		{
			textWriter.WriteStartElement(preTag);

			if (mFirstNameValue != null)
			{
				textWriter.WriteElementString("FIRSTNAME", mFirstNameValue);
			}
			if (mMiddleNameValue != null)
			{
				textWriter.WriteElementString("MIDDLENAME", mMiddleNameValue);
			}
			if (mLastNameValue != null)
			{
				textWriter.WriteElementString("LASTNAME", mLastNameValue);
			}
			if (mAddress1Value != null)
			{
				textWriter.WriteElementString("ADDR1", mAddress1Value);
			}
			if (mAddress2Value != null)
			{
				textWriter.WriteElementString("ADDR2", mAddress2Value);
			}
			if (mAddress3Value != null)
			{
				textWriter.WriteElementString("ADDR3", mAddress3Value);
			}
			if (mCityValue != null)
			{
				textWriter.WriteElementString("CITY", mCityValue);
			}
			if (mStateValue != null)
			{
				textWriter.WriteElementString("STATE", mStateValue);
			}
			if (mPostalCodeValue != null)
			{
				textWriter.WriteElementString("POSTALCODE", mPostalCodeValue);
			}
			if (mCountryValue != null)
			{
				textWriter.WriteElementString("COUNTRY", mCountryValue);
			}
			if (mDayPhoneValue != null)
			{
				textWriter.WriteElementString("DAYPHONE", mDayPhoneValue);
			}
			if (mEveningPhoneValue != null)
			{
				textWriter.WriteElementString("EVEPHONE", mEveningPhoneValue);
			}
			if (mEmailValue != null)
			{
				textWriter.WriteElementString("EMAIL", mEmailValue);
			}
			// Written only when the flag is set, so a holder that never had a type does not emit
			// the enum's default value.
			if (mHolderTypeSpecifiedValue)
			{
				textWriter.WriteElementString("HOLDERTYPE", Enum.GetName(typeof(HolderTypeEnum), mHolderTypeValue));
			}

			textWriter.WriteEndElement();
		}

		#endregion

		#region Private Fields

		/// <summary>
		/// Null in any string field means its element is left out; an empty string still writes the
		/// element.
		/// </summary>
		private string mFirstNameValue;

		private string mMiddleNameValue;

		private string mLastNameValue;

		private string mAddress1Value;

		private string mAddress2Value;

		private string mAddress3Value;

		private string mCityValue;

		private string mStateValue;

		private string mPostalCodeValue;

		private string mCountryValue;

		private string mDayPhoneValue;

		private string mEveningPhoneValue;

		private string mEmailValue;

		/// <summary>
		/// Holds the enum's default until parsed or assigned; it is only written when
		/// mHolderTypeSpecifiedValue is true.
		/// </summary>
		private HolderTypeEnum mHolderTypeValue;

		private bool mHolderTypeSpecifiedValue;

		#endregion

		#region Public Properties

		public string FirstName
		{
			get
			{
				return mFirstNameValue;
			}
			set
			{
				mFirstNameValue = value;
			}
		}

		public string MiddleName
		{
			get
			{
				return mMiddleNameValue;
			}
			set
			{
				mMiddleNameValue = value;
			}
		}

		public string LastName
		{
			get
			{
				return mLastNameValue;
			}
			set
			{
				mLastNameValue = value;
			}
		}

		public string Address1
		{
			get
			{
				return mAddress1Value;
			}
			set
			{
				mAddress1Value = value;
			}
		}

		public string Address2
		{
			get
			{
				return mAddress2Value;
			}
			set
			{
				mAddress2Value = value;
			}
		}

		public string Address3
		{
			get
			{
				return mAddress3Value;
			}
			set
			{
				mAddress3Value = value;
			}
		}

		public string City
		{
			get
			{
				return mCityValue;
			}
			set
			{
				mCityValue = value;
			}
		}

		public string State
		{
			get
			{
				return mStateValue;
			}
			set
			{
				mStateValue = value;
			}
		}

		public string PostalCode
		{
			get
			{
				return mPostalCodeValue;
			}
			set
			{
				mPostalCodeValue = value;
			}
		}

		public string Country
		{
			get
			{
				return mCountryValue;
			}
			set
			{
				mCountryValue = value;
			}
		}

		public string DayPhone
		{
			get
			{
				return mDayPhoneValue;
			}
			set
			{
				mDayPhoneValue = value;
			}
		}

		public string EveningPhone
		{
			get
			{
				return mEveningPhoneValue;
			}
			set
			{
				mEveningPhoneValue = value;
			}
		}

		public string Email
		{
			get
			{
				return mEmailValue;
			}
			set
			{
				mEmailValue = value;
			}
		}

		/// <summary>
		/// Assigning any value, including the default one, marks the type as specified, and nothing
		/// clears that flag afterwards.
		/// </summary>
		public HolderTypeEnum HolderType
		{
			get
			{
				return mHolderTypeValue;
			}
			set
			{
				mHolderTypeValue = value;
				mHolderTypeSpecifiedValue = true;
			}
		}

		#endregion
	}
}
