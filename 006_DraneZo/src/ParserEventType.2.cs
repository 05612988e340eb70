/// <summary>
/// Parser event kinds numbered from zero; None is 0, the default of an unset value.
/// </summary>
internal enum ParserEventType
{
  None,
  StreamStart,
  StreamEnd,
  DocumentStart,
  DocumentEnd,
  Alias,
  Scalar,
  SequenceStart,
  SequenceEnd,
  MappingStart,
  MappingEnd,
  Comment,
}
