/*
 * Configuration item holding an optional integer read from an XML node. Its label and hint text
 * are kept in the base class's value stores, and the integer can be formatted for a culture or
 * compared against text.
 */
using System;
using System.Xml;

internal sealed class IntegerSetting
   : ConfigurationItem
   , ILocalizedFormatter
{
   private int? intValue;

   public int? GetIntValue()
   {
      return intValue;
   }

   public void SetIntValue( int? value )
   {
      intValue = value;
   }

   internal string GetLabel()
   {
      return (string) GetValueStore(ResourceStrings.GetText(-924509661)).GetValue();
   }

   internal void SetLabel( string value )
   {
      GetValueStore(ResourceStrings.GetText(-924509661)).SetValue(value);
   }

   internal string GetHint()
   {
      return (string) GetValueStore(ResourceStrings.GetText(-923981631)).GetValue();
   }

   internal void SetHint( string value )
   {
      GetValueStore(ResourceStrings.GetText(-923981631)).SetValue(value);
   }

   public override object Clone()
   {
      var _ = (IntegerSetting)base.Clone();
      _.intValue = intValue;
      return _;
   }

   internal override void Load(
     XmlContext _,
     XmlNode node
   )
   {
      // The integer is read before the base class loads the rest of the node.
      intValue = _.ReadNullableInt32(node);

      base.Load(_, node);
   }

   internal override ConfigurationItem CreateInstance()
   {
      return new IntegerSetting();
   }

   internal override string GetTypeName()
   {
      return ResourceStrings.GetText(-924480153);
   }

   public string? Format( System.Globalization.CultureInfo _ )
   {
      if (intValue == null)
         return null;

      return intValue.Value.ToString(_);
   }

   /// <summary>
   /// True only when a value is stored and the text parses under the invariant culture to that same
   /// integer. Unparsable text raises an exception, which is caught and gives false.
   /// </summary>
   public bool TryParse( string value )
   {
      if (intValue == null)
         return false;

      try
      {
         return int.Parse( value, System.Globalization.CultureInfo.InvariantCulture )
            .Equals(intValue.Value);
      }
      catch (Exception)
      {
         return false;
      }
   }
}
