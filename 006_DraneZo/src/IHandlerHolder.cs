/*
 * Contract storing and returning a handler held as an ObjectPair.
 */
#pragma warning disable 1591
internal interface IHandlerHolder
{
	void SetHandler(ObjectPair handler);
	ObjectPair GetHandler();
}
