/// <summary>
/// Wraps an ecv source under a fixed name and reports no source name; the nested factory makes one
/// such wrapper per source, using the name it captured. Both preparation paths first run coop()
/// whenever cooh is still null, then defer to the base class.
/// </summary>
internal sealed class NamedSpace : iut
{
	internal sealed class NamedSpaceFactory : vtv.vtw
	{
		private string name;

		public NamedSpaceFactory(string name)
		{
			this.name = name;
		}

		public override ecv __n6545b7edac209bc905341070(ecv source)
		{
			return new NamedSpace(source, name);
		}
	}

	private string name;

	protected NamedSpace(ecv source, string name)
		: base(source)
	{
		this.name = name;
	}

	public override string GetName()
	{
		return name;
	}

	public override string GetSourceName()
	{
		return null;
	}

	internal override void Prepare(ecv source)
	{
		if (cooh == null)
		{
			coop();
		}
		base.Prepare(source);
	}

	internal override void PrepareRange(char[] chars, int start, int length, oem target, IGlyphMetrics metrics)
	{
		if (cooh == null)
		{
			coop();
		}
		base.PrepareRange(chars, start, length, target, metrics);
	}
}
