/// <summary>
/// Configuration node whose own content is a single string read from its XML node, plus two string
/// attributes reached by name through FindItem. As a string converter it reports that string as its
/// text and accepts only text equal to it.
/// </summary>
internal sealed class LabelItem : ConfigNode, IStringConverter
{
   private string value;
   public string GetValue()
   {
      return value;
   }
   public void SetValue(string newValue)
   {
      value = newValue;
   }
   public override object Clone()
   {
      LabelItem copy = (LabelItem)base.Clone();
      copy.value = value;
      return copy;
   }
   internal override void Load(XmlContext context, System.Xml.XmlNode node)
   {
      value = context.GetValue(node);
      base.Load(context, node);
   }
   internal override ConfigNode ParentNode()
   {
      return new LabelItem();
   }
   internal override string GetElementName()
   {
      return StringDecoder2.GetString(1580375630);
   }
   internal string GetPrimary()
   {
      // The attribute value is cast to string, so a non-string value throws InvalidCastException.
      return (string)FindItem(StringDecoder2.GetString(1580374556)).GetValue();
   }
   internal void SetPrimary(string newValue)
   {
      AttributeRule rule = FindItem(StringDecoder2.GetString(1580374556));
      rule.SetValue(newValue);
   }
   internal string GetSecondary()
   {
      return (string)FindItem(StringDecoder2.GetString(1580917849)).GetValue();
   }
   internal void SetSecondary(string newValue)
   {
      AttributeRule rule = FindItem(StringDecoder2.GetString(1580917849));
      rule.SetValue(newValue);
   }
   public string ToText(System.Globalization.CultureInfo culture)
   {
      return value;
   }
   public bool TryParse(string text)
   {
      // An unset value never matches, not even null text.
      if (value == null)
      {
         return false;
      }
      return value.Equals(text);
   }
}
