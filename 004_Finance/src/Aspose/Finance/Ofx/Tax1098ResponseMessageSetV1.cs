/*
 * Holds the transaction responses of a 1098 tax response message set and moves them between XML
 * and objects. The internal node constructor walks the children of a message-set element. It turns
 * each child whose local name equals StringTable2.fmp(1901574630) into a
 * Tax1098TransactionResponse. WriteResponses writes them back under a wrapper element named by the
 * caller, using that same key, so reading and writing stay symmetric.
 */
using System.Xml;


namespace Aspose.Finance.Ofx
{
	/// <summary> 1098 Tax Response Message Set (v105) </summary>
	public class Tax1098ResponseMessageSetV1 : AbstractResponseMessageSet
	{
		/// <summary>
		/// Null until first read through Tax1098TransactionResponses. WriteResponses checks this
		/// field directly, so writing never creates the list.
		/// </summary>
		private System.Collections.Generic.List<Tax1098.Tax1098TransactionResponse> _1098TransactionResponses;

		/// <summary>Constructor
		/// </summary>
		public Tax1098ResponseMessageSetV1()
		{
		}

		internal Tax1098ResponseMessageSetV1(XmlNode node)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901574630)))
				{
					Tax1098TransactionResponses.Add(new Tax1098.Tax1098TransactionResponse(childNode));
				}
			}
		}

		/// <summary>Transfer Tax1098TransactionResponses </summary>
		public System.Collections.Generic.List<Tax1098.Tax1098TransactionResponse> Tax1098TransactionResponses
		{
			get
			{
				if (_1098TransactionResponses == null)
				{
					_1098TransactionResponses = new System.Collections.Generic.List<Tax1098.Tax1098TransactionResponse>();
				}
				return _1098TransactionResponses;
			}
			set { _1098TransactionResponses = value; }
		}

		internal void WriteResponses(XmlTextWriter journalNumber, string statementTransactionSetResponses)
		{
			journalNumber.WriteStartElement(statementTransactionSetResponses);
			// A null or empty list writes no children, but the wrapper element is still opened and
			// closed.
			if (_1098TransactionResponses != null && _1098TransactionResponses.Count > 0)
			{
				foreach (Tax1098.Tax1098TransactionResponse responseTransaction in _1098TransactionResponses)
				{
					responseTransaction.WriteXml(journalNumber, StringTable2.fmp(1901574630));
				}
			}
			journalNumber.WriteEndElement();
		}
	}
}
