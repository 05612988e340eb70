/// <summary>
/// A named, described collection of ITextSource2 items, reached by integer indexer or by
/// FindByName.
/// </summary>
internal interface IIndexedNamedCollection
{
														string GetName();

														string GetText();

														string GetDescription();

														int GetCount();

														ITextSource2 this[int index] { get; }

		ITextSource2 FindByName(string name);
}
