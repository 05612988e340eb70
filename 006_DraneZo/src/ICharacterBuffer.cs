/// <summary>
/// Char-keyed indexer, named Character in metadata, plus length, first-item, find, skip and
/// char-list queries.
/// </summary>
internal interface ICharacterBuffer
{[System.Runtime.CompilerServices.IndexerName("Character")]
	ICharacterInfo this[char p0] { get; }
	int GetLength();
	ICharacterInfo GetFirst();
	ICharacterInfo Find(char p0);
	ICharacterInfo Skip(int p0);
	System.Collections.Generic.IList<char> GetChars(int p0);
}
