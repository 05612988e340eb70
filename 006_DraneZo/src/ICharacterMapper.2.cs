/// <summary>
/// Creates a scanner over a character source, starting at the given position.
/// </summary>
internal interface ICharacterMapper {
	IScanner CreateScanner(CharacterSource source, int position);
}
