/// <summary>
/// Filter that returns the same yma it is given, without changing it.
/// </summary>
internal sealed class PassThroughFilter : yma
{
	public yma Filter(yma value)
	{
		return value;
	}
}
