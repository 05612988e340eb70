/// <summary>
/// Contract that maps one character code to another and exposes a numeric code.
/// </summary>
internal interface ICharacterMapper
{
	CharacterCode Map(CharacterCode code);

	ushort GetCode();
}
