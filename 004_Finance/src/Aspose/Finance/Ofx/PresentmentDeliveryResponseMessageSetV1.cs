/*
 * Mirrors the request message set, but for eight kinds of responses. Each kind sits in its own
 * list created on demand. The lists are filled by matching each child of the XML node against its
 * StringTable2.fmp key and are written back kind by kind. Output order follows the fixed sequence
 * in WriteXml, not the input: a node holding a mail response and then a list response writes the
 * list response first. Order within one kind is kept. Every response object builds itself from its
 * child node and writes itself through its own method.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Aspose.Finance.Ofx.BillerDelivery;


namespace Aspose.Finance.Ofx {
	///<summary>
	///<para>The &lt;PRESDLVRSMSGSETV1&gt; Aggregate contains Bill Presentment Delivery transaction responses.</para>
	///</summary>
	public class PresentmentDeliveryResponseMessageSetV1 : AbstractResponseMessageSet
	{
		/// <summary>
		/// Null until first used through its property, and the other seven fields behave the same
		/// way. WriteXml reads the fields directly, so writing leaves unused lists null.
		/// </summary>
		private List<PresentmentListTransactionResponse> listResponses;
		private List<PresentmentGroupAccountInfoTransactionResponse> groupAccountInfoResponses;
		private List<PresentmentDetailTransactionResponse> detailResponses;
		private List<BillTableStructureTransactionResponse> billTableStructureResponses;
		private List<PresentmentNotifyTransactionResponse> notifyResponses;
		private List<BillStatusModTransactionResponse> billStatusModResponses;
		private List<PresentmentMailSyncResponse> mailSyncResponses;
		private List<PresentmentMailTransactionResponse> mailResponses;

		///<summary>
		///<para>Constructor providing default implementation</para>
		///</summary>
		public PresentmentDeliveryResponseMessageSetV1()
		{
		}

		/// <summary>
		/// Compares LocalName only, so prefixes do not matter. Each child lands in at most one
		/// list, and nodes that match no key, such as whitespace text, are skipped. Two children of
		/// one kind produce two entries; the second does not replace the first.
		/// </summary>
		internal PresentmentDeliveryResponseMessageSetV1(XmlNode node)
		{
			foreach (XmlNode child in node.ChildNodes) {
				if (child.LocalName.Equals(StringTable2.fmp(1901561211))) {
					PresentmentListTransactionResponses.Add(new PresentmentListTransactionResponse(child));
				} else if (child.LocalName.Equals(StringTable2.fmp(1901561199))) {
					PresentmentGroupAccountInfoTransactionResponses.Add(new PresentmentGroupAccountInfoTransactionResponse(child));
				} else if (child.LocalName.Equals(StringTable2.fmp(1901561096))) {
					PresentmentDetailTransactionResponses.Add(new PresentmentDetailTransactionResponse(child));
				} else if (child.LocalName.Equals(StringTable2.fmp(1901561150))) {
					BillTableStructureTransactionResponses.Add(new BillTableStructureTransactionResponse(child));
				} else if (child.LocalName.Equals(StringTable2.fmp(1901561049))) {
					PresentmentNotifyTransactionResponses.Add(new PresentmentNotifyTransactionResponse(child));
				} else if (child.LocalName.Equals(StringTable2.fmp(1901561039))) {
					BillStatusModTransactionResponses.Add(new BillStatusModTransactionResponse(child));
				} else if (child.LocalName.Equals(StringTable2.fmp(1901561062))) {
					PresentmentMailSyncResponses.Add(new PresentmentMailSyncResponse(child));
				} else if (child.LocalName.Equals(StringTable2.fmp(1901591493))) {
					PresentmentMailTransactionResponses.Add(new PresentmentMailTransactionResponse(child));
				}
			}
		}

		/// <summary>
		/// Reading this property creates and keeps an empty list when none exists, so callers can
		/// add to it at once. If null is assigned through the setter, the next read replaces it
		/// with a fresh empty list.
		/// </summary>
		public List<PresentmentListTransactionResponse> PresentmentListTransactionResponses
		{
			get {
				if (listResponses == null) {
					listResponses = new List<PresentmentListTransactionResponse>();
				}
				return listResponses; 
			}
			set {
				listResponses = value;
			}
		}

		public List<PresentmentGroupAccountInfoTransactionResponse> PresentmentGroupAccountInfoTransactionResponses
		{
			get {
				if (groupAccountInfoResponses == null) {
					groupAccountInfoResponses = new List<PresentmentGroupAccountInfoTransactionResponse>();
				}
				return groupAccountInfoResponses; 
			}
			set {
				groupAccountInfoResponses = value;
			}
		}

		public List<PresentmentDetailTransactionResponse> PresentmentDetailTransactionResponses
		{
			get {
				if (detailResponses == null) {
					detailResponses = new List<PresentmentDetailTransactionResponse>();
				}
				return detailResponses; 
			}
			set {
				detailResponses = value;
			}
		}

		public List<BillTableStructureTransactionResponse> BillTableStructureTransactionResponses
		{
			get {
				if (billTableStructureResponses == null) {
					billTableStructureResponses = new List<BillTableStructureTransactionResponse>();
				}
				return billTableStructureResponses; 
			}
			set {
				billTableStructureResponses = value;
			}
		}

		public List<PresentmentNotifyTransactionResponse> PresentmentNotifyTransactionResponses
		{
			get {
				if (notifyResponses == null) {
					notifyResponses = new List<PresentmentNotifyTransactionResponse>();
				}
				return notifyResponses; 
			}
			set {
				notifyResponses = value;
			}
		}

		public List<BillStatusModTransactionResponse> BillStatusModTransactionResponses
		{
			get {
				if (billStatusModResponses == null) {
					billStatusModResponses = new List<BillStatusModTransactionResponse>();
				}
				return billStatusModResponses; 
			}
			set {
				billStatusModResponses = value;
			}
		}

		public List<PresentmentMailSyncResponse> PresentmentMailSyncResponses
		{
			get {
				if (mailSyncResponses == null) {
					mailSyncResponses = new List<PresentmentMailSyncResponse>();
				}
				return mailSyncResponses; 
			}
			set {
				mailSyncResponses = value;
			}
		}

		public List<PresentmentMailTransactionResponse> PresentmentMailTransactionResponses
		{
			get {
				if (mailResponses == null) {
					mailResponses = new List<PresentmentMailTransactionResponse>();
				}
				return mailResponses; 
			}
			set {
				mailResponses = value;
			}
		}

		/// <summary>
		/// The eight kinds are written in a set order: list, group account info, detail, bill table
		/// structure, notify, bill status modification, mail sync, then mail. A kind is skipped
		/// when its list is null or empty, so a set with no responses still writes the empty
		/// wrapper element. Entries are used without a null check, so none may be null.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer, String elementName)
		{
			writer.WriteStartElement(elementName);
			if (listResponses != null && listResponses.Count > 0) {
				foreach (PresentmentListTransactionResponse presentmentListTransactionResponse in listResponses)
				{
					// Four kinds use their own named writer methods and the other four use
					// SerializeTo. In every case the element name passed in is the key the
					// constructor matched on, which keeps reading and writing symmetric.
					presentmentListTransactionResponse.WriteListTransactionResponseElement(writer, StringTable2.fmp(1901561211));
				}
			}
			if (groupAccountInfoResponses != null && groupAccountInfoResponses.Count > 0) {
				foreach (PresentmentGroupAccountInfoTransactionResponse presentmentGroupAccountInfoTransactionResponse in groupAccountInfoResponses) {
					presentmentGroupAccountInfoTransactionResponse.SerializeTo(writer, StringTable2.fmp(1901561199));
				}
			}
			if (detailResponses != null && detailResponses.Count > 0) {
				foreach (PresentmentDetailTransactionResponse presentmentDetailTransactionResponse in detailResponses) {
					presentmentDetailTransactionResponse.SerializeTo(writer, StringTable2.fmp(1901561096));
				}
			}
			if (billTableStructureResponses != null && billTableStructureResponses.Count > 0) {
				foreach (BillTableStructureTransactionResponse billTableStructureTransactionResponse in billTableStructureResponses) {
					billTableStructureTransactionResponse.SerializeTo(writer, StringTable2.fmp(1901561150));
				}
			}
			if (notifyResponses != null && notifyResponses.Count > 0) {
				foreach (PresentmentNotifyTransactionResponse presentmentNotifyTransactionResponse in notifyResponses) {
					presentmentNotifyTransactionResponse.WriteNotifyTransactionResponseElement(writer, StringTable2.fmp(1901561049));
				}
			}
			if (billStatusModResponses != null && billStatusModResponses.Count > 0) {
				foreach (BillStatusModTransactionResponse billStatusModTransactionResponse in billStatusModResponses) {
					billStatusModTransactionResponse.SerializeTo(writer, StringTable2.fmp(1901561039));
				}
			}
			if (mailSyncResponses != null && mailSyncResponses.Count > 0) {
				foreach (PresentmentMailSyncResponse presentmentMailSyncResponse in mailSyncResponses) {
					presentmentMailSyncResponse.WriteMailSyncResponseElement(writer, StringTable2.fmp(1901561062));
				}
			}
			if (mailResponses != null && mailResponses.Count > 0) {
				foreach (PresentmentMailTransactionResponse presentmentMailTransactionResponse in mailResponses) {
					presentmentMailTransactionResponse.WriteMailTransactionResponseElement(writer, StringTable2.fmp(1901591493));
				}
			}
			writer.WriteEndElement();
		}
		
	}
}
