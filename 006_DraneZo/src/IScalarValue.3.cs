/// <summary>
/// Exposes a byte kind, text, descriptor, raw object, value and aap reference.
/// </summary>
internal interface IScalarValue
{
  byte GetKind();

  string GetText();

  string GetDescriptor();

  object GetRaw();

  object GetValue();

  aap GetReference();
}
