/// <summary>
/// Builds three fixed tzx component lists on each call: a twelve-entry main list using tud once
/// with false and once with true, a five-entry secondary list and a three-entry fallback list.
/// </summary>
internal sealed class ComponentListProvider : zdb
{
	public override tzx CreateMainComponents()
	{
		return new tzx
		{
			(rwv)new jhx(),
			(rwv)new gdv(),
			(rwv)new tud(false),
			(rwv)new cwq(),
			(rwv)new gxi(),
			(rwv)new fuv(),
			(rwv)new tud(true),
			(rwv)new cwq(),
			(rwv)new gxi(),
			(rwv)new yjd(),
			(rwv)new glj(),
			(rwv)new cli()
		};
	}

	public override tzx CreateSecondaryComponents()
	{
		return new tzx
		{
			(rwv)new lwq(),
			(rwv)new ufd(),
			(rwv)new tyo(),
			(rwv)new yrp(),
			(rwv)new ckc()
		};
	}

	public override tzx CreateFallbackComponents()
	{
		return new tzx
		{
			(rwv)new lwq(),
			(rwv)new tyo(),
			(rwv)new ug()
		};
	}
}
