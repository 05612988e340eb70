/// <summary>
/// Looks up messages by integer id, with an overload that takes a localized flag.
/// </summary>
internal interface IMessageCatalog
{
	string GetMessage(int id);
	string GetMessage(int id, bool localized);
}
