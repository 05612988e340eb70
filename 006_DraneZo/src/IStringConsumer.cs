/// <summary>
/// Accepts one string value through Consume, returning nothing to the caller.
/// </summary>
internal interface IStringConsumer

{
	void Consume(string value);

}
