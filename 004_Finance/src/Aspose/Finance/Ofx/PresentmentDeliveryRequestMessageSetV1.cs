/*
 * Collects Bill Presentment Delivery requests of eight kinds, each kind in its own lazily created
 * list. The XML constructor sorts every child into the list that matches its StringTable2.fmp key.
 * WriteXml writes the lists back one kind after another, each element under the key it was read
 * with. Because items are grouped by kind, the relative order of different kinds is lost: children
 * read as list, detail, list are written as list, list, detail. Within one kind the input order is
 * kept. Each request type reads itself from its node and writes itself with its own method.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Aspose.Finance.Ofx.BillerDelivery;


namespace Aspose.Finance.Ofx {
	///<summary>
	///<para>The &lt;PRESDLVRQMSGSETV1&gt; Aggregate contains Bill Presentment Delivery transaction requests.</para>
	///</summary>
	public class PresentmentDeliveryRequestMessageSetV1 : AbstractRequestMessageSet
	{
		/// <summary>
		/// All eight list fields stay null until their property getter is read or a setter assigns
		/// them. WriteXml tests these fields directly, so writing never creates empty lists.
		/// </summary>
		private List<PresentmentListTransactionRequest> listRequests;
		private List<PresentmentGroupAccountInfoTransactionRequest> groupAccountInfoRequests;
		private List<PresentmentDetailTransactionRequest> detailRequests;
		private List<BillTableStructureTransactionRequest> billTableStructureRequests;
		private List<PresentmentNotifyTransactionRequest> notifyRequests;
		private List<BillStatusModTransactionRequest> billStatusModRequests;
		private List<PresentmentMailSyncRequest> mailSyncRequests;
		private List<PresentmentMailTransactionRequest> mailRequests;

		///<summary>
		///<para>Constructor providing default implementation</para>
		///</summary>
		public PresentmentDeliveryRequestMessageSetV1()
		{
		}

		/// <summary>
		/// Each child is checked against the eight keys in turn and added to at most one list.
		/// Text, whitespace and unrecognised children are dropped without error. Adding through the
		/// properties is what creates a list on first use.
		/// </summary>
		internal PresentmentDeliveryRequestMessageSetV1(XmlNode node)
		{
			foreach (XmlNode child in node.ChildNodes) {
				if (child.LocalName.Equals(StringTable2.fmp(1901561305))) {
					PresentmentListTransactionRequests.Add(new PresentmentListTransactionRequest(child));
				} else if (child.LocalName.Equals(StringTable2.fmp(1901561293))) {
					PresentmentGroupAccountInfoTransactionRequests.Add(new PresentmentGroupAccountInfoTransactionRequest(child));
				} else if (child.LocalName.Equals(StringTable2.fmp(1901561318))) {
					PresentmentDetailTransactionRequests.Add(new PresentmentDetailTransactionRequest(child));
				} else if (child.LocalName.Equals(StringTable2.fmp(1901561244))) {
					BillTableStructureTransactionRequests.Add(new BillTableStructureTransactionRequest(child));
				} else if (child.LocalName.Equals(StringTable2.fmp(1901561271))) {
					PresentmentNotifyTransactionRequests.Add(new PresentmentNotifyTransactionRequest(child));
				} else if (child.LocalName.Equals(StringTable2.fmp(1901561261))) {
					BillStatusModTransactionRequests.Add(new BillStatusModTransactionRequest(child));
				} else if (child.LocalName.Equals(StringTable2.fmp(1901561156))) {
					PresentmentMailSyncRequests.Add(new PresentmentMailSyncRequest(child));
				} else if (child.LocalName.Equals(StringTable2.fmp(1901591505))) {
					PresentmentMailTransactionRequests.Add(new PresentmentMailTransactionRequest(child));
				}
			}
		}

		/// <summary>
		/// The getter never returns null because it creates and stores an empty list on first read.
		/// Assigning null only resets the field, so the next read returns a new empty list. The
		/// other seven list properties follow the same pattern.
		/// </summary>
		public List<PresentmentListTransactionRequest> PresentmentListTransactionRequests
		{
			get {
				if (listRequests == null) {
					listRequests = new List<PresentmentListTransactionRequest>();
				}
				return listRequests; 
			}
			set {
				listRequests = value;
			}
		}

		public List<PresentmentGroupAccountInfoTransactionRequest> PresentmentGroupAccountInfoTransactionRequests
		{
			get {
				if (groupAccountInfoRequests == null) {
					groupAccountInfoRequests = new List<PresentmentGroupAccountInfoTransactionRequest>();
				}
				return groupAccountInfoRequests; 
			}
			set {
				groupAccountInfoRequests = value;
			}
		}

		public List<PresentmentDetailTransactionRequest> PresentmentDetailTransactionRequests
		{
			get {
				if (detailRequests == null) {
					detailRequests = new List<PresentmentDetailTransactionRequest>();
				}
				return detailRequests; 
			}
			set {
				detailRequests = value;
			}
		}

		public List<BillTableStructureTransactionRequest> BillTableStructureTransactionRequests
		{
			get {
				if (billTableStructureRequests == null) {
					billTableStructureRequests = new List<BillTableStructureTransactionRequest>();
				}
				return billTableStructureRequests; 
			}
			set {
				billTableStructureRequests = value;
			}
		}

		public List<PresentmentNotifyTransactionRequest> PresentmentNotifyTransactionRequests
		{
			get {
				if (notifyRequests == null) {
					notifyRequests = new List<PresentmentNotifyTransactionRequest>();
				}
				return notifyRequests; 
			}
			set {
				notifyRequests = value;
			}
		}

		public List<BillStatusModTransactionRequest> BillStatusModTransactionRequests
		{
			get {
				if (billStatusModRequests == null) {
					billStatusModRequests = new List<BillStatusModTransactionRequest>();
				}
				return billStatusModRequests; 
			}
			set {
				billStatusModRequests = value;
			}
		}

		public List<PresentmentMailSyncRequest> PresentmentMailSyncRequests
		{
			get {
				if (mailSyncRequests == null) {
					mailSyncRequests = new List<PresentmentMailSyncRequest>();
				}
				return mailSyncRequests; 
			}
			set {
				mailSyncRequests = value;
			}
		}

		public List<PresentmentMailTransactionRequest> PresentmentMailTransactionRequests
		{
			get {
				if (mailRequests == null) {
					mailRequests = new List<PresentmentMailTransactionRequest>();
				}
				return mailRequests; 
			}
			set {
				mailRequests = value;
			}
		}

		/// <summary>
		/// Kinds are written in a fixed order: list, group account info, detail, bill table
		/// structure, notify, bill status modification, mail sync, then mail. A null or empty list
		/// adds nothing, so when all are empty only the wrapper element is written. List entries
		/// are used without a null check, so each must be non-null.
		/// </summary>
		internal void WriteXml(XmlTextWriter writer, String elementName) {
			writer.WriteStartElement(elementName);
			if (listRequests != null && listRequests.Count > 0) {
				foreach (PresentmentListTransactionRequest presentmentListTransactionRequest in listRequests) {
					// The write methods differ by type: list, notify, mail sync and mail use named
					// element writers, and the other four use SerializeTo. Each one still receives
					// the same key that identified its kind when reading.
					presentmentListTransactionRequest.WriteListTransactionRequestElement(writer, StringTable2.fmp(1901561305));
				}
			}
			if (groupAccountInfoRequests != null && groupAccountInfoRequests.Count > 0) {
				foreach (PresentmentGroupAccountInfoTransactionRequest presentmentGroupAccountInfoTransactionRequest in groupAccountInfoRequests) {
					presentmentGroupAccountInfoTransactionRequest.SerializeTo(writer, StringTable2.fmp(1901561293));
				}
			}
			if (detailRequests != null && detailRequests.Count > 0) {
				foreach (PresentmentDetailTransactionRequest presentmentDetailTransactionRequest in detailRequests) {
					presentmentDetailTransactionRequest.SerializeTo(writer, StringTable2.fmp(1901561318));
				}
			}
			if (billTableStructureRequests != null && billTableStructureRequests.Count > 0) {
				foreach (BillTableStructureTransactionRequest billTableStructureTransactionRequest in billTableStructureRequests) {
					billTableStructureTransactionRequest.SerializeTo(writer, StringTable2.fmp(1901561244));
				}
			}
			if (notifyRequests != null && notifyRequests.Count > 0) {
				foreach (PresentmentNotifyTransactionRequest presentmentNotifyTransactionRequest in notifyRequests) {
					presentmentNotifyTransactionRequest.WriteNotifyTransactionRequestElement(writer, StringTable2.fmp(1901561271));
				}
			}
			if (billStatusModRequests != null && billStatusModRequests.Count > 0) {
				foreach (BillStatusModTransactionRequest billStatusModTransactionRequest in billStatusModRequests) {
					billStatusModTransactionRequest.SerializeTo(writer, StringTable2.fmp(1901561261));
				}
			}
			if (mailSyncRequests != null && mailSyncRequests.Count > 0) {
				foreach (PresentmentMailSyncRequest presentmentMailSyncRequest in mailSyncRequests) {
					presentmentMailSyncRequest.WriteMailSyncRequestElement(writer, StringTable2.fmp(1901561156));
				}
			}
			if (mailRequests != null && mailRequests.Count > 0) {
				foreach (PresentmentMailTransactionRequest presentmentMailTransactionRequest in mailRequests) {
					presentmentMailTransactionRequest.WriteMailTransactionRequestElement(writer, StringTable2.fmp(1901591505));
				}
			}
			writer.WriteEndElement();
		}
		
	}
}
