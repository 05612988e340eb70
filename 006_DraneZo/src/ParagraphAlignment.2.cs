/// <summary>
/// NormalHorizontal is zero, so an unset value defaults to it.
/// </summary>
internal enum ParagraphAlignment
{
NormalHorizontal,
Left,
Centre,
Right,
ContinuousHorizontal
} // END enum
