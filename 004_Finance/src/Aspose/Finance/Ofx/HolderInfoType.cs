using System;
using System.Xml;
namespace Aspose.Finance.Ofx
{
	/// <summary>
	/// Represents Holder Information Type of OFX.
	/// </summary>
	public class HolderInfoType
	{
		/// <summary>
		/// HolderInfoType Class Default Constructor
		/// </summary>
		public HolderInfoType()
		{
		}
		/// <summary>
		/// Parameterized Constructor of HolderInfoType Class. 
		/// Represents XML node in the HolderInfoType Class. Initializes all the required variable of HolderInfoType Class.  
        /// </summary>
		///<param name="n">XML node</param> 
		internal HolderInfoType(XmlNode n)
		{
			// The primary and secondary holders are both parsed into the same type and told apart
			// only by element name.
			foreach (XmlNode child in n.ChildNodes)
			{
				if (child.LocalName.Equals(StringTable2.fmp(1901585713)))
					this.primaryHolder = new AccountHolderType(child);
				else if (child.LocalName.Equals(StringTable2.fmp(1901585701)))
					this.secondaryHolder = new AccountHolderType(child);
			}
		}

		/// <summary>
		/// Represents the property to Get or Set the PrimaryHolder details.
		/// </summary>
		/// <value>PrimaryHolder details.</value>
		public AccountHolderType PrimaryHolder
		{
			get
			{
				return primaryHolder;
			}
			set
			{
				primaryHolder = value;
			}
		}
		/// <summary>
		/// Represents the property to Get or Set the SecondaryHolder details.
		/// </summary>
		/// <value>SecondaryHolder details.</value>
		public AccountHolderType SecondaryHolder
		{
			get
			{
				return secondaryHolder;
			}
			set
			{
				secondaryHolder = value;
			}
		}
		/// <summary>
		/// The primary holder is written before the secondary, and each is written only when set.
		/// </summary>
		internal void WriteElement(XmlTextWriter xtw, string name)
		{
			xtw.WriteStartElement(name);
			if (this.primaryHolder != null)
				this.primaryHolder.WriteXml(xtw, StringTable2.fmp(1901585713));
			if (this.secondaryHolder != null)
				this.secondaryHolder.WriteXml(xtw, StringTable2.fmp(1901585701));
			xtw.WriteEndElement();
		}
		private AccountHolderType primaryHolder;
		private AccountHolderType secondaryHolder;
	}
}
