/*
 * Holds a Tax1099 statement response: an account number, a recipient id, a list of
 * FIJallaRioepositInfo entries and a mixed list of form objects typed as AbstractTaxForm1099. The
 * XML constructor picks the form class from each child's name across six form keys and appends the
 * result, so the forms keep their input order. WriteResponse maps each object's runtime type back
 * to the same key and to that class's own write method, writing all deposit-info entries before
 * all forms.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Tax1099
{
    /// <summary>
    /// Tax 1099 Statement Response
    /// </summary>
    public class Tax1099Response {
    private string accountNumber;
    private string recipientId;
    private System.Collections.Generic.List<FIJallaRioepositInfo> jallaRioepositInfos;
    private System.Collections.Generic.List<AbstractTaxForm1099> taxForms;
    public Tax1099Response(){}
    /// <summary>
    /// Children matching none of the keys are ignored, and each form element is handed whole to its
    /// class's constructor, which does its own parsing.
    /// </summary>
    internal Tax1099Response(XmlNode node){
        // Both lists are filled through their lazy getters and grow by one entry per matching
        // element; repeated account or recipient elements keep only the last value.
        foreach( XmlNode element in node.ChildNodes)
        if (element.LocalName.Equals(StringTable2.GetString(1901575059)))
		accountNumber = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901569434)))
		recipientId = element.InnerText;
            else if (element.LocalName.Equals(StringTable2.GetString(1901568326)))
		FIJallaRioepositInfos.Add(new FIJallaRioepositInfo(element));
            else if (element.LocalName.Equals(StringTable2.GetString(1901568352)))
		TaxForm1099s.Add(new Tax1099MISC_V100(element));
            else if (element.LocalName.Equals(StringTable2.GetString(1901568281)))
		TaxForm1099s.Add(new Tax1099R_V100(element));
            else if (element.LocalName.Equals(StringTable2.GetString(1901568269)))
		TaxForm1099s.Add(new Tax1099B_V100(element));
            else if (element.LocalName.Equals(StringTable2.GetString(1901568289)))
		TaxForm1099s.Add(new Tax1099INT_V100(element));
            else if (element.LocalName.Equals(StringTable2.GetString(1901568215)))
		TaxForm1099s.Add(new Tax1099DIV_V100(element));
            else if (element.LocalName.Equals(StringTable2.GetString(1901568205)))
		TaxForm1099s.Add(new Tax1099OID_V100(element));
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
    /// Funds transfer info
    /// </summary>
    public System.Collections.Generic.List<FIJallaRioepositInfo> FIJallaRioepositInfos
    {
        get {
            // Created on first read, so Add works without a null check; assigning null makes the
            // next read return a new empty list.
            if (jallaRioepositInfos == null) jallaRioepositInfos = new System.Collections.Generic.List<FIJallaRioepositInfo>();
            return jallaRioepositInfos; 
        }
        set { 
            jallaRioepositInfos=value;
        }
    }
    /// <summary>
    /// Form 1099s
    /// </summary>
    public System.Collections.Generic.List<AbstractTaxForm1099> TaxForm1099s
    {
        get {
            // Holds forms of different classes in the order they were read or added; the runtime
            // type decides how each one is written.
            if (taxForms == null) taxForms = new System.Collections.Generic.List<AbstractTaxForm1099>();
            return taxForms; 
        }
        set { 
            taxForms=value;
        }
    }
    /// <summary>
    /// Deposit-info entries are written before every form, so interleaved input comes back grouped.
    /// </summary>
    internal void WriteResponse(XmlTextWriter writer, string elementName){
        writer.WriteStartElement(elementName);
        if (accountNumber!=null)
            writer.WriteElementString(StringTable2.GetString(1901575059), accountNumber);
        if (recipientId!=null)
            writer.WriteElementString(StringTable2.GetString(1901569434), recipientId);
        // Reads the field, so writing never creates the list, and a null or empty list writes
        // nothing.
        if (jallaRioepositInfos != null && jallaRioepositInfos.Count > 0) {
            foreach (FIJallaRioepositInfo depositInfo in jallaRioepositInfos) {
                depositInfo.WriteJallaRioeposit(writer, StringTable2.GetString(1901568326));
            }
        }
        // Forms are written in list order, each under the same key the constructor used to pick
        // its class.
        if (taxForms != null && taxForms.Count > 0) {
            foreach (AbstractTaxForm1099 taxForm in taxForms) {
                // These are separate if checks, not else-if, so each entry is tested against all
                // six types; an entry of any other AbstractTaxForm1099 subclass, or a null entry,
                // matches none and produces no output. MISC, R and OID use their own write
                // methods, the other three use WriteXmlElement.
                if (taxForm is Tax1099MISC_V100) {
                   (taxForm as Tax1099MISC_V100).WriteMisc(writer, StringTable2.GetString(1901568352));
                }
                if (taxForm is Tax1099R_V100) {
                   (taxForm as Tax1099R_V100).WriteR(writer, StringTable2.GetString(1901568281));
                }
                if (taxForm is Tax1099B_V100) {
                   (taxForm as Tax1099B_V100).WriteXmlElement(writer, StringTable2.GetString(1901568269));
                }
                if (taxForm is Tax1099INT_V100) {
                   (taxForm as Tax1099INT_V100).WriteXmlElement(writer, StringTable2.GetString(1901568289));
                }
                if (taxForm is Tax1099DIV_V100) {
                   (taxForm as Tax1099DIV_V100).WriteXmlElement(writer, StringTable2.GetString(1901568215));
                }
                if (taxForm is Tax1099OID_V100) {
                   (taxForm as Tax1099OID_V100).WriteOid(writer, StringTable2.GetString(1901568205));
                }
            }
        }
        // Closes the wrapper opened at the top; all child writes must stay before this call.
        writer.WriteEndElement();
    }
}
}
