/*
 * Stores a single object as the primary value; it reads null until SetPrimaryValue assigns one.
 */
using System.Runtime.CompilerServices;

internal sealed class ObjectValueHolder : ValueProvider5
{
      private object value;

      [SpecialName]
      public override object GetPrimaryValue()
      {
            return value;
      }

      [SpecialName]
      public override void SetPrimaryValue(object newValue)
      {
            value = newValue;
      }
}
