/// <summary>
/// Accepts every stream context by always returning true.
/// </summary>
internal sealed class AcceptAllFilter2 : NotifierBase
{
	public override bool Accept(StreamContext context)
	{
		return true;
	}
}
