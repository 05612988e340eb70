/// <summary>
/// Converts a uyi value into a jdi result through a single Convert call.
/// </summary>
internal interface IConverter
{
  jdi Convert(uyi source);
}
