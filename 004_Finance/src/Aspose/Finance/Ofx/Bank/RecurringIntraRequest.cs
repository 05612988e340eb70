namespace Aspose.Finance.Ofx.Bank
{

	using AbstractRecurringIntraRequest = Aspose.Finance.Ofx.AbstractRecurringIntraRequest;
	using JLS = System.Xml.XmlNode;
	using System;
	/// <summary>
	/// Request for a recurring intrabank transfer.
	/// </summary>
	public class RecurringIntraRequest : AbstractRecurringIntraRequest
	{
		/// <summary>
		/// fieldRecurringInstructions.
		/// </summary>
		private RecurringInstructions recurringInstructions;
		///<summary>
		///IntraRequest Object.
		/// </summary>
		
		private IntraRequest intraRequest;
		/// <summary>
		/// Default RecurringIntraRequest constructor
		/// </summary>
		
		public RecurringIntraRequest()
		{
		}
		/// <summary>
		/// Creates a RecurringIntraRequest from an OFX node.
		/// </summary>

		internal RecurringIntraRequest(JLS node)
		{
			// Children are matched by local name only, so any namespace prefix is ignored; unknown
			// children are skipped, and a repeated element replaces the earlier one.
			foreach (JLS child in node.ChildNodes)
			{
				if (child.LocalName.Equals("RECINSTTO"))
				{
					recurringInstructions = new RecurringInstructions(child);
				}
				else if (child.LocalName.Equals("INTERTOSTD"))
				{
					intraRequest = new IntraRequest(child);
				}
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
		/// Intrabank transfer request.
		/// </summary>
		
		public IntraRequest IntraRequest
		{
			get
			{
				return intraRequest;
			}

			set
			{
				intraRequest = value;
			}
		}

		/// <summary>
		/// Writes the request as an OFX element.
		/// </summary>

        internal void WriteRecurringIntraRequest(System.Xml.XmlTextWriter xmlWrite, string nodeName)
		{
			// The caller picks the element name. RECINSTTO is written before INTERTOSTD whatever
			// order they were read in, and any child that is null is simply left out.
			xmlWrite.WriteStartElement(nodeName);
			if (recurringInstructions != null)
			{
				recurringInstructions.WriteRecurringInstructions(xmlWrite, "RECINSTTO");
			}

			if (intraRequest != null)
			{
				intraRequest.WriteIntraRequestXml(xmlWrite, "INTERTOSTD");
			}

			xmlWrite.WriteEndElement();
		}

	}

}
