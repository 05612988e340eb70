namespace Aspose.Finance.Ofx.Bank
{

	using AbstractRecurringIntraResponse = Aspose.Finance.Ofx.AbstractRecurringIntraResponse;
	using JLS = System.Xml.XmlNode;
	using System;
	/// <summary>
	/// Response to a recurring intrabank transfer request.
	/// </summary>
	public class RecurringIntraResponse : AbstractRecurringIntraResponse
	{
		/// <summary>
		/// fieldRecurringServerId.
		/// </summary>
		private string recurringServerId;
		/// <summary>
		/// fieldRecurringInstructions.
		/// </summary>

		private RecurringInstructions recurringInstructions;
		///<summary>
		///IntraResponse Object.
		/// </summary>
		private IntraResponse intraResponse;
		/// <summary>
		/// Default RecurringIntraResponse constructor
		/// </summary>

		public RecurringIntraResponse()
		{
		}
		/// <summary>
		/// Creates a RecurringIntraResponse from an OFX node.
		/// </summary>
		
		internal RecurringIntraResponse(JLS node)
		{
			// Unknown children are skipped. If a tag occurs twice, the last one wins. RECSRVRTID
			// is kept as raw text with no trimming or validation.
			foreach (JLS child in node.ChildNodes)
			{
				if (child.LocalName.Equals("RECINSTTO"))
				{
					recurringInstructions = new RecurringInstructions(child);
				}
				else if (child.LocalName.Equals("RECSRVRTID"))
				{
					recurringServerId = child.InnerText;
				}
				else if (child.LocalName.Equals("INTERTOSTD"))
				{
					intraResponse = new IntraResponse(child);
				}
			}
		}

		/// <summary>
		/// Server id of the recurring transfer.
		/// </summary>

		public string RecurringServerId
		{
			get
			{
				return recurringServerId;
			}

			set
			{
				recurringServerId = value;
			}
		}
		/// <summary>
		/// Recurring instructions.
		/// </summary>

		public RecurringInstructions RecurringInstructions
		{
			get
			{
				return recurringInstructions;
			}

			set
			{
				recurringInstructions = value;
			}
		}


		/// <summary>
		/// Intrabank transfer response.
		/// </summary>
		
		public IntraResponse IntraResponse
		{
			get
			{
				return intraResponse;
			}

			set
			{
				intraResponse = value;
			}
		}

		/// <summary>
		/// Writes the response as an OFX element.
		/// </summary>

		internal void WriteRecurringIntraResponse(System.Xml.XmlTextWriter xmlWrite, string nodeName)
		{
			// The output order is fixed as RECSRVRTID, RECINSTTO, INTERTOSTD. Null fields are
			// omitted, so a default-constructed response writes an empty element.
			xmlWrite.WriteStartElement(nodeName);
			if (recurringServerId != null)
			{
				xmlWrite.WriteElementString("RECSRVRTID", recurringServerId);
			}
			if (recurringInstructions != null)
			{
				recurringInstructions.WriteRecurringInstructions(xmlWrite, "RECINSTTO");
			}

			if (intraResponse != null)
			{
				intraResponse.WriteIntraResponseXml(xmlWrite, "INTERTOSTD");
			}

			xmlWrite.WriteEndElement();
		}

	}

}
