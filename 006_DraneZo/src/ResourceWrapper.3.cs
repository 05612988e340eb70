/// <summary>
/// Sealed qzn subtype whose public Inner field holds another qzn.
/// </summary>
internal sealed class ResourceWrapper : qzn
{
	internal qzn Inner;
}
