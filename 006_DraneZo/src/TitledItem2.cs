internal sealed partial class TitledItem2 : ConfigNode, IStringConverter
{
   private string text;
   /// <summary>
   /// Registers a property through PropertyFactory and attaches to parent before storing text.
   /// Unlike SetText, this stores text even when it is null.
   /// </summary>
   public TitledItem2(ConfigNode parent, string text)
   {
      PropertyFactory.Create(this, StringDecoder2.GetString(1580922863), 0);
      SetParent(parent);
      this.text = text;
   }
   public string GetText()
   {
      return text;
   }
   public void SetText(string value)
   {
      // Null is ignored, so text keeps its previous value. Load and Clone both go through here, so
      // a null from context.GetText, or a null source text, leaves the current text unchanged.
      if (value == null)
      {
         return;
      }
      text = value;
   }
   public override object Clone()
   {
      TitledItem2 copy = (TitledItem2)base.Clone();
      copy.SetText(GetText());
      return copy;
   }
   internal override void Load(XmlContext context, System.Xml.XmlNode node)
   {
      SetText(context.GetText(node));
      base.Load(context, node);
   }
   internal override ConfigNode ParentNode()
   {
      return new TitledItem2();
   }
   internal override string GetElementName()
   {
      return StringDecoder2.GetString(1580669769);
   }
   public string ToText(System.Globalization.CultureInfo culture)
   {
      return text;
   }
   public bool TryParse(string value)
   {
      // Null text never matches.
      if (text == null)
      {
         return false;
      }
      return text.Equals(value);
   }
}
