/*
 * Fills a 1095 tax form record from one XML element by matching the local name of each direct
 * child against names from the string table. Children that match no name are ignored. A repeated
 * child overwrites the earlier value, except for entries, which are appended to a list. Each field
 * has a getter and setter pair sharing one method name. Employer and entry children are parsed by
 * their own constructors.
 */
using Aspose.Finance.Ofx;
using Aspose.Finance.Ofx.TaxW2;
using System;
using System.Collections.Generic;
using System.Xml;

internal sealed class Tax1095Form : XmlDescriptorBase
{
  private ChildTextHolder recipient;
  private Aspose.Finance.Ofx.Tax1095.PolicyCodeEnum policyCode;
  private string identifier;
  private Aspose.Finance.Ofx.TaxW2.Employer employer;
  private Aspose.Finance.Ofx.TaxW2.Employer secondEmployer;
  private string note;
  private List<ElementOptions> entries;

  internal Tax1095Form(XmlNode node)
    : base(node)
  {
    foreach (XmlNode childNode in node.ChildNodes)
    {
      // LocalName leaves out any namespace prefix, and string.Equals compares ordinally, so
      // matching is case-sensitive and prefix-independent.
      if (childNode.LocalName.Equals(StringTable2.GetString(1901575789)))
        this.recipient = new ChildTextHolder(childNode);
      else if (childNode.LocalName.Equals(StringTable2.GetString(1901575682)))
        this.policyCode = (Aspose.Finance.Ofx.Tax1095.PolicyCodeEnum) Enum.Parse(typeof (Aspose.Finance.Ofx.Tax1095.PolicyCodeEnum), childNode.InnerText);
      else if (childNode.LocalName.Equals(StringTable2.GetString(1901575739)))
        this.identifier = childNode.InnerText;
      else if (childNode.LocalName.Equals(StringTable2.GetString(1901575726)))
        this.employer = new Aspose.Finance.Ofx.TaxW2.Employer(childNode);
      else if (childNode.LocalName.Equals(StringTable2.GetString(1901575622)))
        this.secondEmployer = new Aspose.Finance.Ofx.TaxW2.Employer(childNode);
      else if (childNode.LocalName.Equals(StringTable2.GetString(1901575679)))
        this.note = childNode.InnerText;
      else if (childNode.LocalName.Equals(StringTable2.GetString(1901575574)))
        this.Entries2().Add(new ElementOptions(childNode));
    }
  }

  public ChildTextHolder Recipient2() => this.recipient;

  public void Recipient2(ChildTextHolder value) => this.recipient = value;

  public Aspose.Finance.Ofx.Tax1095.PolicyCodeEnum PolicyCode2() => this.policyCode;

  public void PolicyCode2(Aspose.Finance.Ofx.Tax1095.PolicyCodeEnum value) => this.policyCode = value;

  public string Identifier2() => this.identifier;

  public void Identifier2(string value) => this.identifier = value;

  public Aspose.Finance.Ofx.TaxW2.Employer Employer2() => this.employer;

  public void Employer2(Aspose.Finance.Ofx.TaxW2.Employer value) => this.employer = value;

  public Aspose.Finance.Ofx.TaxW2.Employer SecondEmployer2() => this.secondEmployer;

  public void SecondEmployer2(Aspose.Finance.Ofx.TaxW2.Employer value) => this.secondEmployer = value;

  public string Note2() => this.note;

  public void Note2(string value) => this.note = value;

  /// <summary>
  /// The getter never returns null. If it finds no list, or one was cleared by the setter below
  /// with null, it creates and keeps an empty one.
  /// </summary>
  public List<ElementOptions> Entries2()
  {
    if (this.entries == null)
      this.entries = new List<ElementOptions>();
    return this.entries;
  }

  public void Entries2(List<ElementOptions> value) => this.entries = value;
}
