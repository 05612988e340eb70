namespace Aspose.Finance.Ofx.BillerDelivery
{
	using System;
	using System.Xml;
	using System.Diagnostics;
	using System.Collections.Generic;
	using System.Xml.Serialization;
	
	/// <summary>
	/// Bill detail table. Corresponds to a BillDeliveryPreference table. This table includes 
	/// a table of bills that are being viewed.
	/// </summary>
	public class BillDetailTable
	{
		string tableName;

		string billDetailTableType;

		List<BillDetailRow> billDetailRows;

		/// <summary>
		/// BillDetailTable constructor. This is default constructor.
		/// </summary>
		public BillDetailTable()
		{
		}

		/// <summary>
		/// BillDetailTable constructor. This is constructor from xml node
		/// </summary>
		/// <param name="xmlNode">source xml node</param>
		internal BillDetailTable(XmlNode xmlNode)
		{
			foreach (XmlNode tempNode in xmlNode.ChildNodes)
			{
				// If TABLENAME or TABLETYPE is repeated, the last one wins. Rows accumulate in
				// document order.
				if (tempNode.LocalName.Equals("TABLENAME"))
				{
					this.tableName = tempNode.InnerText;
				}
				else if (tempNode.LocalName.Equals("TABLETYPE"))
				{
					// TABLETYPE is stored as raw text and not checked against the values listed
					// for the property, so any string is kept and written back as is.
					this.billDetailTableType = tempNode.InnerText;
				}
				else if (tempNode.LocalName.Equals("BMPVIEWDETAILROW"))
				{
					this.BillDetailRows.Add(new BillDetailRow(tempNode));
				}
			}
		}
		
		/// <summary>
		/// Gets and sets a TableName attribute
		/// Name of the table being sent.
		/// </summary>
		public string TableName
		{
			[DebuggerStepThrough()]
			get
			{
				return this.tableName;
			}
			[DebuggerStepThrough()]
			set
			{
				this.tableName = value;
			}
		}
		
		/// <summary>
		/// Gets and sets a BillDetailTableType attribute.
		/// Is one of the following values:
		/// HEAD - Table header row
		/// BODY - Table body rows
		/// TAIL - Table foot row
		/// </summary>
		public string BillDetailTableType
		{
			[DebuggerStepThrough()]
			get
			{
				return this.billDetailTableType;
			}
			[DebuggerStepThrough()]
			set
			{
				this.billDetailTableType = value;
			}
		}

		/// <summary>
		/// Gets and sets BillDetailRows list element of aggregate.
		/// </summary> 
		public List<BillDetailRow> BillDetailRows
		{
			[DebuggerStepThrough()]
			get
			{
				if (this.billDetailRows == null)
				{
					this.billDetailRows = new List<BillDetailRow>();
				}

				return this.billDetailRows;
			}
			
			[DebuggerStepThrough()]
			set
			{
				this.billDetailRows = value;
			}
		}

		/// <summary>
		/// writes xml content into the xml text writer
		/// </summary>
		/// <param name="xmlTextWriter">text writer object</param>
		/// <param name="nameTag">name of the element to write</param>
		internal void WriteTable(XmlTextWriter xmlTextWriter, string nameTag)
		{
			xmlTextWriter.WriteStartElement(nameTag);

			// Null means the element is left out, while an empty string still writes an empty
			// element.
			if (this.tableName != null)
			{
				xmlTextWriter.WriteElementString("TABLENAME", this.tableName);
			}
			if (this.billDetailTableType != null)
			{
				xmlTextWriter.WriteElementString("TABLETYPE", this.billDetailTableType);
			}

			if (this.billDetailRows != null && this.billDetailRows.Count > 0)
			{
				foreach (BillDetailRow tempBillDetailRow in this.billDetailRows)
				{
					tempBillDetailRow.WriteRow(xmlTextWriter, "BMPVIEWDETAILROW");
				}                
			}

			xmlTextWriter.WriteEndElement();
		}
	}
}
