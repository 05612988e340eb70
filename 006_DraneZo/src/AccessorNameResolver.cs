/*
 * Maps each of the three AccessorKind values to a description string obtained from StringDecoder2,
 * and throws ArgumentException for any other value.
 */
using System;
using System.Text;
using System.Runtime;

#nullable disable
internal sealed class AccessorNameResolver : EnumDescriptionProvider
{
  public override string GetDescription(Enum value)
  {
    switch ((AccessorKind) value)
    {
      case AccessorKind.Data:
        return StringDecoder2.GetString(1580474588);
      case AccessorKind.Get:
        return StringDecoder2.GetString(1580837320);
      case AccessorKind.Set:
        return StringDecoder2.GetString(1580837314);
    }
    throw new ArgumentException();
  }
}
