/// <summary>
/// Pairs a character with the character that replaces it.
/// </summary>
internal struct CharPair
{
	public char sourceCharacter;

	public char substituteCharacter;

	public CharPair(char sourceCharacter, char substituteCharacter)
	{
		this.sourceCharacter = sourceCharacter;
		this.substituteCharacter = substituteCharacter;
	}
}
