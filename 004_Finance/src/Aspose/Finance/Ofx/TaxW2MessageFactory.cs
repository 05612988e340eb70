/*
 * Provides the request and response containers for W-2 transactions, plus two transfer records,
 * each parsed from an XmlNode and written back with an XmlTextWriter. The message-set classes
 * collect every matching transaction child into a lazily created list. When writing, they wrap the
 * items in one element named by the caller. TransferInfo picks an account subtype from the tag it
 * reads and writes each account back under the tag that matches its runtime type.
 * TransferProcessingStatus converts its code between the enum and the element text by member name.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Aspose.Finance.Ofx.TaxW2;
using Aspose.Finance.Ofx.WireTransfer;

namespace Aspose.Finance.Ofx
{
    /// <summary>
    /// request part of message set
    /// </summary>
    public class TaxW2RequestMessageSetV1 : AbstractRequestMessageSet
    {
        /// <summary>
        /// Transaction requests in document order; null until first accessed or parsed.
        /// </summary>
        private List<TaxW2TransactionRequest> taxW2TransactionRequests;

        public TaxW2RequestMessageSetV1()
        {
        }

        /// <param name="root">
        /// An XML node containing Request-response-specific data to instantiate AbstractRequestMessageSet.
        /// </param>
        internal TaxW2RequestMessageSetV1(XmlNode root)
        {
            // Only TAXW2TRNRQ children are kept, each appended in order, and any other child is
            // skipped. A node with no matching child leaves the field null, because the property
            // is never touched.
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.LocalName.Equals("TAXW2TRNRQ"))
                {
                    TaxW2TransactionRequests.Add(new TaxW2TransactionRequest(node));
                }
            }
        }

        /// <returns>TAXW2TRNRQ</returns>
        public List<TaxW2TransactionRequest> TaxW2TransactionRequests
        {
            get
            {
                if (taxW2TransactionRequests == null)
                {
                    taxW2TransactionRequests = new List<TaxW2TransactionRequest>();
                }
                return taxW2TransactionRequests;
            }
            set { this.taxW2TransactionRequests = value; }
        }

        /// <param name="xmlOut">
        /// The output stream where the XML is written.
        /// </param>
        /// <param name="tagName">
        /// The XML tags to use for the tax information request messages.
        /// </param>
        internal void WriteRequestSetXml(XmlTextWriter xmlOut, string tagName)
        {
            // The wrapper element is always written, even with no requests, so an empty set is
            // written as an empty element named tagName.
            xmlOut.WriteStartElement(tagName);
            if ((taxW2TransactionRequests != null) && (taxW2TransactionRequests.Count > 0))
            {
                foreach (var taxW2Trans in taxW2TransactionRequests)
                {
                    // Each request writes itself as one TAXW2TRNRQ element, in list order.
                    taxW2Trans.WriteTaxW2TransactionRequest(xmlOut, "TAXW2TRNRQ");
                }
            }
            xmlOut.WriteEndElement();
        }
    }

    /// <summary>
    /// response part of message set
    /// </summary>
    public class TaxW2ResponseMessageSetV1 : AbstractResponseMessageSet
    {
        private List<TaxW2TransactionResponse> taxW2TransactionResponses;

        public TaxW2ResponseMessageSetV1()
        {
        }

        /// <param name="root">
        /// An XML node containing Response-response-specific data to instantiate AbstractResponseMessageSet.
        /// </param>
        internal TaxW2ResponseMessageSetV1(XmlNode root)
        {
            // Mirrors the request parser for TAXW2TRNRS children; any other child is ignored.
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.LocalName.Equals("TAXW2TRNRS"))
                {
                    TaxW2TransactionResponses.Add(new TaxW2TransactionResponse(node));
                }
            }
        }

        /// <returns>TAXW2TRNRS</returns>
        public List<TaxW2TransactionResponse> TaxW2TransactionResponses
        {
            get
            {
                if (taxW2TransactionResponses == null)
                {
                    taxW2TransactionResponses = new List<TaxW2TransactionResponse>();
                }
                return taxW2TransactionResponses;
            }
            set { this.taxW2TransactionResponses = value; }
        }

        /// <param name="xmlOut">
        /// The output stream where the XML is written.
        /// </param>
        /// <param name="tagName">
        /// The XML tags to use for the tax information response messages.
        /// </param>
        internal void WriteResponseSetXml(XmlTextWriter xmlOut, string tagName)
        {
            // As with requests, the wrapper element is written whether or not the list has
            // entries.
            xmlOut.WriteStartElement(tagName);
            if ((taxW2TransactionResponses != null) && (taxW2TransactionResponses.Count > 0))
            {
                foreach (var taxW2Response in taxW2TransactionResponses)
                {
                    taxW2Response.WriteTaxW2TransactionResponse(xmlOut, "TAXW2TRNRS");
                }
            }
            xmlOut.WriteEndElement();
        }
    }

    /// <summary>
    /// Transfer details: source and destination accounts, amount, optional loan payment info and
    /// due date. The account fields are typed as the abstract base, and the concrete subtype is
    /// chosen by which tag was read.
    /// </summary>
    public class TransferInfo
    {
        private AbstractAccount accountFrom;
        private AbstractAccount accountTo;
        private String transferAmount;
        private LoanTransactionAmount loanTransactionAmount;
        private String dateDue;

        public TransferInfo()
        {
        }

        internal TransferInfo(XmlNode root)
        {
            foreach (XmlNode node in root.ChildNodes)
            {
                // If several source tags appear, the last one wins. For example, BANKACCTFROM
                // followed by CCACCTFROM leaves a CreditCardAccount in accountFrom.
                if (node.LocalName.Equals("BANKACCTFROM"))
                {
                    accountFrom = new BankAccount(node);
                    continue;
                }
                if (node.LocalName.Equals("LOANACCTFROM"))
                {
                    accountFrom = new LoanAccount(node);
                    continue;
                }
                if (node.LocalName.Equals("CCACCTFROM"))
                {
                    accountFrom = new CreditCardAccount(node);
                    continue;
                }
                if (node.LocalName.Equals("BANKACCTTO"))
                {
                    accountTo = new BankAccount(node);
                    continue;
                }
                if (node.LocalName.Equals("LOANACCTTO"))
                {
                    accountTo = new LoanAccount(node);
                    continue;
                }
                if (node.LocalName.Equals("CCACCTTO"))
                {
                    accountTo = new CreditCardAccount(node);
                    continue;
                }
                if (node.LocalName.Equals("TRNAMT"))
                {
                    // Amount and due date are kept as raw element text, with no parsing.
                    transferAmount = node.InnerText;
                    continue;
                }
                if (node.LocalName.Equals("LOANPMTINFO"))
                {
                    // Loan payment info is parsed by its own class from the LOANPMTINFO subtree.
                    loanTransactionAmount = new LoanTransactionAmount(node);
                    continue;
                }
                if (node.LocalName.Equals("DTDUE"))
                {
                    dateDue = node.InnerText;
                }
            }
        }

        /// <returns>BANKACCTFROM, LOANACCTFROM, CCACCTFROM</returns>
        public AbstractAccount AccountFrom
        {
            get { return accountFrom; }
            set { this.accountFrom = value; }
        }

        /// <returns>BANKACCTTO, LOANACCTTO, CCACCTTO</returns>
        public AbstractAccount AccountTo
        {
            get { return accountTo; }
            set { this.accountTo = value; }
        }

        /// <returns>TRNAMT</returns>
        public String TransferAmount
        {
            get { return transferAmount; }
            set { this.transferAmount = value; }
        }

        /// <returns>LOANPMTINFO</returns>
        public LoanTransactionAmount LoanTransactionAmount
        {
            get { return loanTransactionAmount; }
            set { this.loanTransactionAmount = value; }
        }

        /// <returns>DTDUE</returns>
        public String DateDue
        {
            get { return dateDue; }
            set { this.dateDue = value; }
        }

        /// <summary>
        /// Chooses each account's tag by its runtime type, not by the tag it was read from. A
        /// BankAccount goes under the BANK tag, a LoanAccount under the LOAN tag, and a
        /// CreditCardAccount under the CC tag. An account of any other AbstractAccount subtype
        /// matches no branch and is not written.
        /// </summary>
        internal void WriteTransferXml(XmlTextWriter xmlOut, string tagName)
        {
            xmlOut.WriteStartElement(tagName);
            if (accountFrom != null)
            {
                if (accountFrom is BankAccount)
                {
                    (accountFrom as BankAccount).WriteXmlElement(xmlOut, "BANKACCTFROM");
                }
                else
                    if (accountFrom is LoanAccount)
                {
                    (accountFrom as LoanAccount).WriteXml(xmlOut, "LOANACCTFROM");
                }
                else
                        if (accountFrom is CreditCardAccount)
                {
                    (accountFrom as CreditCardAccount).writeXml(xmlOut, "CCACCTFROM");
                }
            }
            if (accountTo != null)
            {
                if (accountTo is BankAccount)
                {
                    (accountTo as BankAccount).WriteXmlElement(xmlOut, "BANKACCTTO");
                }
                else
                    if (accountTo is LoanAccount)
                {
                    (accountTo as LoanAccount).WriteXml(xmlOut, "LOANACCTTO");
                }
                else
                        if (accountTo is CreditCardAccount)
                {
                    (accountTo as CreditCardAccount).writeXml(xmlOut, "CCACCTTO");
                }
            }
            // Optional members that are null are left out; an empty string is still written.
            if (transferAmount != null)
            {
                xmlOut.WriteElementString("TRNAMT", transferAmount);
            }
            if (loanTransactionAmount != null)
            {
                loanTransactionAmount.SerializeTransaction(xmlOut, "LOANPMTINFO");
            }
            if (dateDue != null)
            {
                xmlOut.WriteElementString("DTDUE", dateDue);
            }
            xmlOut.WriteEndElement();
        }
    }

    /// <summary>
    /// Pairs a processing status code with its date.
    /// </summary>
    public class TransferProcessingStatus
    {
        private TransferStatusEnum transferProcessingCode;
        private String transferProcessingDate;

        public TransferProcessingStatus()
        {
        }

        internal TransferProcessingStatus(XmlNode root)
        {
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.LocalName.Equals("TRANSFERPROCCODE"))
                {
                    // Enum.Parse, case-sensitive here, maps the element text to an enum member;
                    // text it cannot parse throws and stops construction. If no TRANSFERPROCCODE
                    // child appears, the field keeps the enum's zero value.
                    transferProcessingCode =
                        (TransferStatusEnum)Enum.Parse(typeof(TransferStatusEnum), node.InnerText);
                }
                else if (node.LocalName.Equals("TRANSFERPROCDATE"))
                {
                    transferProcessingDate = node.InnerText;
                }
            }
        }

        /// <returns>TRANSFERPROCCODE</returns>
        public TransferStatusEnum TransferProcessingCode
        {
            get { return transferProcessingCode; }
            set { this.transferProcessingCode = value; }
        }

        /// <returns>TRANSFERPROCDATE</returns>
        public String TransferProcessingDate
        {
            get { return transferProcessingDate; }
            set { this.transferProcessingDate = value; }
        }

        internal void WriteProcessingStatusXml(XmlTextWriter xmlOut, string tagName)
        {
            xmlOut.WriteStartElement(tagName);
            // The code is written unconditionally, unlike the date, because an enum field always
            // holds some value. Enum.GetName turns it back into the member name, the same form the
            // parser accepts, so a parsed code round-trips.
            xmlOut.WriteElementString("TRANSFERPROCCODE",
                                      Enum.GetName(typeof(TransferStatusEnum), transferProcessingCode));
            if (transferProcessingDate != null)
            {
                xmlOut.WriteElementString("TRANSFERPROCDATE", transferProcessingDate);
            }
            xmlOut.WriteEndElement();
        }
    }
}
