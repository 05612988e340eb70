/// <summary>
/// Send passes an ObjectValue message to a target and returns an ObjectValue. Dispatch adds an
/// argument and returns nothing.
/// </summary>
internal interface IMessageHandler
{
	ObjectValue Send(ObjectValue target, ObjectValue message);

	void Dispatch(ObjectValue target, ObjectValue message, ObjectValue argument);
}
