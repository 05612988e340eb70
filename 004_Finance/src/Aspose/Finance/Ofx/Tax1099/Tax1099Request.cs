/*
 * Holds a Tax1099 statement request, made of an account number, a recipient id and a list of tax
 * years, and reads it from or writes it to XML. Repeated tax year elements are collected in input
 * order, and WriteRequest writes one element per year after the two scalar fields.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Tax1099
{
    /// <summary>
    /// Tax 1099 Statement Request
    /// </summary>
    public class Tax1099Request {
    private string accountNumber;
    private string recipientId;
    private System.Collections.Generic.List<string> taxYears;
    public Tax1099Request(){}
    /// <summary>
    /// Unlike the form classes, there is no base class here; direct children are matched by
    /// LocalName, the scalar fields keep the last repeated value and years append.
    /// </summary>
    internal Tax1099Request(XmlNode node){
        foreach( XmlNode element in node.ChildNodes)
        if (element.LocalName.Equals(StringTable2.GetString(1901575059)))
		accountNumber = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901569434)))
		recipientId = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901572658)))
		TaxYears.Add(element.InnerText);
    }
    /// <summary>
    /// Account Number
    /// </summary>
    public string AccountNumber
    {
        get { 
            return accountNumber;
        }
        set { 
            accountNumber=value;
        }
    }
    /// <summary>
    /// Recipient Tax Identification Number
    /// </summary>
    public string RecipientId
    {
        get { 
            return recipientId;
        }
        set { 
            recipientId=value;
        }
    }
    /// <summary>
    /// Tax  Year
    /// </summary>
    public System.Collections.Generic.List<string> TaxYears
    {
        get {
            // Created on first read, so the constructor can Add without a null check; after
            // TaxYears is set to null, the next read gives a new empty list.
            if (taxYears == null) taxYears = new System.Collections.Generic.List<string>();
            return taxYears; 
        }
        set { 
            taxYears=value;
        }
    }
    internal void WriteRequest(XmlTextWriter writer, string elementName){
        writer.WriteStartElement(elementName);
        if (accountNumber!=null)
            writer.WriteElementString(StringTable2.GetString(1901575059), accountNumber);
        if (recipientId!=null)
            writer.WriteElementString(StringTable2.GetString(1901569434), recipientId);
        // Reads the field directly, so writing never creates the list, and a null or empty list
        // writes no year elements.
        if (taxYears != null && taxYears.Count > 0) {
            foreach (string taxYear in taxYears) {
                writer.WriteElementString(StringTable2.GetString(1901572658), taxYear);
            }
        }
        writer.WriteEndElement();
    }
}
}
