/*
 * Treats a path as same-origin only when its host and its protocol both equal the stored origin's.
 */
namespace DraneZo;

internal sealed class SameOriginRule : RuleBase2
{
	private readonly FilePath origin;

	public SameOriginRule(FilePath origin)
	{
		this.origin = origin;
	}

	public override bool IsSameOrigin(FilePath path)
	{
		if (path.Host == origin.Host)
		{
			return path.Protocol == origin.Protocol;
		}
		return false;
	}
}
