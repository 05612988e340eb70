/*
 * Formats a boolean as one of two decoded strings, chosen by its value.
 */
#nullable disable

internal sealed class FlagFormatter : TypedHandler<bool>
{
  public override string Format(bool value, TextState2 state)
  {
    if (value)
      return StringDecoder2.GetString(1580669102);
    return StringDecoder2.GetString(1580717535);
  }
}
