/// <summary>
/// Builds names by appending suffix strings to the factory name, which the constructor lowercases
/// once with invariant casing and stores. The end and begin variants append a further suffix to the
/// animation or motion name rather than to the bare prefix. The animate-transform name and both end
/// names use the same suffix string, so GetAnimationEndName is the animation name plus that same
/// suffix.
/// </summary>
internal abstract class NameBuilderBase
{
	private readonly string prefix;

	protected NameBuilderBase(ResourceFactory3 factory)
	{
		prefix=factory.GetName().ToLowerInvariant();
	}

	protected string GetAnimateName()
	{
		return prefix+StringDecoder2.GetString(1580453770);
	}

	protected string GetSetName()
	{
		return prefix+StringDecoder2.GetString(1580453787);
	}

	protected string GetAnimateColorName()
	{
		return prefix+StringDecoder2.GetString(1580453800);
	}

	protected string GetAnimateTransformName()
	{
		return prefix+StringDecoder2.GetString(1580453819);
	}

	protected string GetAnimationName()
	{
		return prefix+StringDecoder2.GetString(1580453448);
	}

	protected string GetAnimationEndName()
	{
		return GetAnimationName()+StringDecoder2.GetString(1580453819);
	}

	protected string GetMotionName()
	{
		return prefix+StringDecoder2.GetString(1580453471);
	}

	protected string GetMotionEndName()
	{
		return GetMotionName()+StringDecoder2.GetString(1580453819);
	}

	protected string GetMotionBeginName()
	{
		return GetMotionName()+StringDecoder2.GetString(1580453485);
	}
}
