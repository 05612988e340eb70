/// <summary>
/// Maps a name to a DocumentReference; implementations decide how names are looked up.
/// </summary>
internal interface IDocumentResolver
{
	DocumentReference Resolve(string name);
}
