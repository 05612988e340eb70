/// <summary>
/// Sets bimc to the default bima. It switches to the given name bimb when edld, called
/// case-insensitively, matches that name wrapped in a delimiter on both sides against the
/// known-names string. ApplyTarget does nothing.
/// </summary>
internal sealed class ResourceMatcher : dxz
{
	private string knownNames = StringDecoder.cnxq(-1297781097);

	public ResourceMatcher(string A_0, dur A_1)
	{
		bimb = A_0;
		bilz = A_1;
		bime = false;
		bima = StringDecoder.cnxq(-1297766808);
		bimg = false;
	}

	public override void __naa4e4bbcce496be7d3c46040()
	{
		bimc = bima;
		if (pix.edld(knownNames, StringDecoder.cnxq(-1297769289) + bimb + StringDecoder.cnxq(-1297769289), ignoreCase: true))
		{
			bimc = bimb;
		}
	}

	public override void ApplyTarget(dur A_0)
	{
	}
}
