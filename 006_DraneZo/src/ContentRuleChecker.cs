/*
 * Rule that checks each element matched by a decoded selector and reports EncodingSource findings
 * on its content. Content containing the first decoded marker always yields a finding. Content
 * containing the second marker yields one unless a setting starting with that marker has a numeric
 * value of at least 2.0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

#nullable disable

internal sealed class ContentRuleChecker : ProviderBase3, IRule
{
  public ContentRuleChecker()
    : base(StringDecoder2.GetString(1580445642), StringDecoder2.GetString(1580445655))
  {
    this.SetTitle(StringDecoder2.GetString(1580445667));
    this.SetTags(new string[1]
    {
      StringDecoder2.GetString(1580670483)
    });
  }

  internal override IList<EncodingSource> GetChildren(Document8 document)
  {
    List<EncodingSource> afgList = new List<EncodingSource>();
    // Every matched node is cast directly to MetaElement, so the selector has to return only such
    // elements.
    foreach (MetaElement content in Enumerable.Select<Node4, MetaElement>((IEnumerable<Node4>) document.QuerySelectorAll(StringDecoder2.GetString(1580445584)), node => (MetaElement) node))
    {
      if (content.Content.Contains(StringDecoder2.GetString(1580445620)))
        afgList.Add(new EncodingSource((ProviderBase3) this, StringDecoder2.GetString(1580445277), new ContentWrapper2(content)));
      if (content.Content.Contains(StringDecoder2.GetString(1580445502)))
      {
        string[] source = content.Content.Split(new char[2]
        {
          ';',
          ','
        });
        bool flag = false;
        // Content is split on ';' and ',' and each piece is trimmed; only the first piece that
        // starts with the marker is examined.
        string setting = Enumerable.FirstOrDefault<string>(Enumerable.Select<string, string>((IEnumerable<string>) source, s => s.Trim()), s => s.StartsWith(StringDecoder2.GetString(1580445502)));
        if (setting != null)
        {
          string[] strArray = setting.Split(new char[2]
          {
            '=',
            ':'
          }, StringSplitOptions.RemoveEmptyEntries);
          double result;
          // The piece is split on '=' or ':'. With "marker=2.5" the value 2.5 sets flag and
          // suppresses the finding. "marker=1", an unparsable number or no value at all leaves
          // flag false, so a finding is added.
          if (strArray.Length > 1 && double.TryParse(strArray[1], NumberStyles.Any, (IFormatProvider) Resources2.Culture, out result))
            flag = result >= 2.0;
        }
        if (!flag)
          afgList.Add(new EncodingSource((ProviderBase3) this, StringDecoder2.GetString(1580445304), new ContentWrapper2(content)));
      }
    }
    return (IList<EncodingSource>) afgList;
  }
}
