namespace Aspose.Finance.Ofx.BillerDelivery
{
	using System;
	using System.Xml;
	using System.Diagnostics;
	using System.Collections.Generic;
	using System.Xml.Serialization;
	
	/// <summary>
	/// A row of a bill detail table.
	/// </summary>
	public class BillDetailRow
	{
		List<AbstractStringType> types;

		/// <summary>
		/// BillDetailRow constructor. This is default constructor.
		/// </summary>
		public BillDetailRow()
		{
		}

		/// <summary>
		/// BillDetailRow constructor. This is constructor from xml node
		/// </summary>
		/// <param name="xmlNode">source xml node</param>
		internal BillDetailRow(XmlNode xmlNode)
		{
			// MESG and CHAR children go into one list in document order, so their interleaving is
			// kept. Any other child is dropped.
			foreach (XmlNode tempNode in xmlNode.ChildNodes)
			{
				if (tempNode.LocalName.Equals("MESG"))
				{
					this.Types.Add(new MessageType(tempNode));
				}
				else if (tempNode.LocalName.Equals("CHAR"))
				{
					this.Types.Add(new CharType(tempNode));
				}
			}
		}

		/// <summary>
		/// Gets and sets Types list element of aggregate.
		/// </summary> 
		public List<AbstractStringType> Types
		{
			[DebuggerStepThrough()]
			get
			{
				if (this.types == null)
				{
					this.types = new List<AbstractStringType>();
				}

				return this.types;
			}
			
			[DebuggerStepThrough()]
			set
			{
				this.types = value;
			}
		}

		/// <summary>
		/// writes xml content into the xml text writer
		/// </summary>
		/// <param name="xmlTextWriter">text writer object</param>
		/// <param name="nameTag">name of the element to write</param>
		internal void WriteRow(XmlTextWriter xmlTextWriter, string nameTag)
		{
			xmlTextWriter.WriteStartElement(nameTag);

			if (this.types != null && this.types.Count > 0)
			{
				foreach (AbstractStringType tempType in this.types)
				{
					// Only these two subtypes are written. Any other AbstractStringType added to
					// Types is silently left out of the output.
					if (tempType is MessageType)
					{
						(tempType as MessageType).SerializeMessage(xmlTextWriter, "MESG");
					}
					else if (tempType is CharType)
					{
						(tempType as CharType).WriteCharType(xmlTextWriter, "CHAR");
					}
				}                
			}

			xmlTextWriter.WriteEndElement();
		}
	}
}
