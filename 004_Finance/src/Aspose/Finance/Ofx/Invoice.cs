/*
 * Holds one invoice, made of scalar text fields, an optional discount, an optional adjustment and
 * any number of line items, and converts it to and from XML. The node constructor walks the direct
 * children, copies text for the scalar names, builds nested objects through their node
 * constructors, and appends every line item child to a lazily created list. WriteXml writes the
 * fields back in a fixed order inside an element named by the caller, leaving out null values and
 * the line item list when it is null or empty. Unrecognised children are ignored when reading.
 */
namespace Aspose.Finance.Ofx {
    using System.Collections.Generic;
    
    
    /// <summary>
    /// Invoice
    /// </summary>
    public class Invoice {
        
        /// <summary>
        /// Kept as text exactly as read, with no trimming or validation.
        /// </summary>
        private string invoiceNumber;
        
        /// <summary>
        /// The total and paid amounts are separate strings, and nothing here compares them or
        /// computes one from the other or from the line items.
        /// </summary>
        private string invoiceTotalAmount;
        
        private string invoicePaidAmount;
        
        private string invoiceDate;
        
        private string invoiceDescription;
        
        private Discount discount;
        
        private Adjustment adjustment;
        
        /// <summary>
        /// Null until LineItems is first read; WriteXml checks this field directly, so serialising
        /// an invoice never creates the list.
        /// </summary>
        private System.Collections.Generic.List<LineItem> lineItems;

        /// <summary>
        /// Initializes a new instance of the Invoice class.
        /// </summary>
        public Invoice() {
        }
        
        /// <summary>
        /// Initializes a new instance of the Invoice class.
        /// </summary>
        /// <param name="node">
        /// node element
        /// </param>
        internal Invoice(System.Xml.XmlNode node) {
            // For scalar names a later duplicate child overwrites the earlier value; only line
            // items accumulate.
            foreach (System.Xml.XmlNode subNode in node.ChildNodes) {
                if (subNode.LocalName.Equals(StringTable2.fmp(1901565168))) {
                    InvoiceNumber = subNode.InnerText;
                }
                else {
                    if (subNode.LocalName.Equals(StringTable2.fmp(1901565180))) {
                        InvoiceTotalAmount = subNode.InnerText;
                    }
                    else {
                        if (subNode.LocalName.Equals(StringTable2.fmp(1901565166))) {
                            InvoicePaidAmount = subNode.InnerText;
                        }
                        else {
                            if (subNode.LocalName.Equals(StringTable2.fmp(1901565057))) {
                                InvoiceDate = subNode.InnerText;
                            }
                            else {
                                if (subNode.LocalName.Equals(StringTable2.fmp(1901565071))) {
                                    InvoiceDescription = subNode.InnerText;
                                }
                                else {
                                    if (subNode.LocalName.Equals(StringTable2.fmp(1901565117))) {
                                        // Discount and Adjustment are each replaced wholesale if
                                        // their element appears again, so only the last occurrence
                                        // is kept.
                                        Discount = new Discount(subNode);
                                    }
                                    else {
                                        if (subNode.LocalName.Equals(StringTable2.fmp(1901565098))) {
                                            Adjustment = new Adjustment(subNode);
                                        }
                                        else {
                                            if (subNode.LocalName.Equals(StringTable2.fmp(1901565021))) {
                                                // The property getter creates the list on the first
                                                // line item, so an invoice node with three line item
                                                // children yields a list of three in document order.
                                                LineItems.Add(new LineItem(subNode));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Get or set invoice number field
        /// </summary>
        public string InvoiceNumber {
            get {
                return invoiceNumber;
            }
            set {
                invoiceNumber = value;
            }
        }
        
        /// <summary>
        /// Get or sets InvoiceTotalAmount field value
        /// </summary>
        public string InvoiceTotalAmount {
            get {
                return invoiceTotalAmount;
            }
            set {
                invoiceTotalAmount = value;
            }
        }

        /// <summary>
        /// Get or set InvoicePaidAmount field value
        /// </summary>
        public string InvoicePaidAmount {
            get {
                return invoicePaidAmount;
            }
            set {
                invoicePaidAmount = value;
            }
        }
        
        /// <summary>
        /// Get or set InvoiceDate field value
        /// </summary>
        public string InvoiceDate {
            get {
                return invoiceDate;
            }
            set {
                invoiceDate = value;
            }
        }
        
        /// <summary>
        /// Get or set InvoiceDescription field value
        /// </summary>
        public string InvoiceDescription {
            get {
                return invoiceDescription;
            }
            set {
                invoiceDescription = value;
            }
        }
        
        /// <summary>
        /// Get or set Discount field value
        /// </summary>
        public Discount Discount {
            get {
                return discount;
            }
            set {
                discount = value;
            }
        }
        
        /// <summary>
        /// Get or set Adjustment field value
        /// </summary>
        public Adjustment Adjustment {
            get {
                return adjustment;
            }
            set {
                adjustment = value;
            }
        }
        
        /// <summary>
        /// Get or set LineItems field value
        /// </summary>
        public System.Collections.Generic.List<LineItem> LineItems {
            get {
                // Ensures callers always get a usable list; after the setter stores null, this
                // read replaces it with a new empty one.
                if ((lineItems == null)) {
                    lineItems = new System.Collections.Generic.List<LineItem>();
                }
                return lineItems;
            }
            set {
                // Keeps a reference to the caller's list, not a copy, so later edits to that list
                // are what WriteXml emits.
                lineItems = value;
            }
        }
        
        /// <summary>
        /// Writes an XML representation of this element.
        /// </summary>
        /// <param name="writer">
        /// XML writer
        /// </param>
        /// <param name="elementName">
        /// element name
        /// </param>
        internal void WriteXml(System.Xml.XmlTextWriter writer, string elementName) {
            // Children are written in a fixed order: the five text fields, then discount,
            // adjustment and line items. The input order of the parsed node is not preserved.
            writer.WriteStartElement(elementName);
            // A null text field is omitted entirely, while an empty string still produces an empty
            // element.
            if (invoiceNumber != null) {
                writer.WriteElementString(StringTable2.fmp(1901565168), InvoiceNumber);
            }
            if (invoiceTotalAmount != null) {
                writer.WriteElementString(StringTable2.fmp(1901565180), InvoiceTotalAmount);
            }
            if (invoicePaidAmount != null) {
                writer.WriteElementString(StringTable2.fmp(1901565166), InvoicePaidAmount);
            }
            if (invoiceDate != null) {
                writer.WriteElementString(StringTable2.fmp(1901565057), InvoiceDate);
            }
            if (invoiceDescription != null) {
                writer.WriteElementString(StringTable2.fmp(1901565071), InvoiceDescription);
            }
            if (discount != null) {
                // Discount and Adjustment use their own write methods; each gets the same element
                // name the constructor matches, so the written invoice reads back into the same
                // properties.
                discount.WriteDiscountXml(writer, StringTable2.fmp(1901565117));
            }
            if (adjustment != null) {
                adjustment.WriteAdjustment(writer, StringTable2.fmp(1901565098));
            }
            // Both the null and the empty case write no line item elements, so an invoice read
            // back from that output gets no line items and keeps the list null.
            if (((lineItems != null) 
                        && (lineItems.Count > 0))) {
                foreach (LineItem subNode in lineItems) {
                    // Each line item gets its own element with the same name, written in list
                    // order after every other child.
                    subNode.WriteXml(writer, StringTable2.fmp(1901565021));
                }
            }
            // Closes the invoice element; it has to come after the line item loop so that the
            // items are nested inside the invoice.
            writer.WriteEndElement();
        }
    }
}
