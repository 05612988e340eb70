/*
 * Resolves a field value from its raw string. A raw value ending in a fixed suffix is taken as a
 * whole-number percentage of a base value and rounded to an integer; any other raw value is
 * resolved through ValueAccessor2.
 */
using System;

internal class PercentValueField : FieldBase
{
   public PercentValueField(string property, ChangeEvent number)
   : base(property, number)
   {
      this.DefaultValue = StringTable2.GetString2(2122307855);
   }

   protected override string GetFallbackValue()
   {
      return StringTable2.GetString2(2122258372);
   }

   public override void Evaluate()
   {
      string property = string.Empty;
      if (this.Source != null)
      {
         TextHelper.RegisterAttribute(this.Source.Node, StringTable2.GetString2(2122288127));
      }

      this.Value = this.DefaultValue;
      // A raw value equal to a fixed marker string is replaced by an attribute of the source node,
      // looked up with the string from GetFallbackValue.
      if (this.RawValue.Equals(StringTable2.GetString2(2122290307)))
      {
         this.RawValue = TextHelper.GetAttribute(this.Source.Node, this.GetFallbackValue());
      }

      if (StringMatcher.EndsWith(this.RawValue, StringTable2.GetString2(2122301760), true))
      {
         // The suffix is removed, the remainder is trimmed and parsed as an Int32, and an
         // unparseable remainder throws.
         int num = Convert.ToInt32(this.RawValue.Replace(StringTable2.GetString2(2122301760), string.Empty).Trim());
         if (StringMatcher.HasText(property) && TextHelper.IsNumeric(property))
         {
            this.Value = Convert.ToString(Convert.ToInt32(Math.Round(Convert.ToDecimal(property) * (Convert.ToDecimal(num) / Convert.ToDecimal(100)))));
         }
         else
         {
            // Example: a BaseValue of 10 with 25 gives 10 × 25/100 = 2.5, and Math.Round on a
            // decimal rounds half to even, so the value is 2.
            this.Value = Convert.ToString(Convert.ToInt32(Math.Round(Convert.ToDecimal(TextHelper.BaseValue) * (Convert.ToDecimal(num) / Convert.ToDecimal(100)))));
         }

         // IsResolved is set only on this path; the delegated path below leaves it as it was.
         this.IsResolved = true;
         return;
      }

      this.Value = ValueAccessor2.Resolve((NamedStepBase)this).ToString();
   }
}
