/// <summary>
/// Accepts one wrh value per Consume call.
/// </summary>
internal interface IRenderSinkConsumer
{
	void Consume(wrh p0);
}
