using System;

internal sealed class PathResolver : HandlerBase
{
	private string knownNames = StringTable.gike(-260037309);

	public PathResolver(string name, HandlerArgs args)
	{
		djkz = name;
		djkx = args;
		djky = StringTable.gike(-259920269);
		djlc = true;
		djle = false;
	}

	public override void Resolve()
	{
		djla = djky;
		// The name is wrapped in the same delimiter on both sides before lookup.
		if (jpy.cvsx(knownNames, StringTable.gike(-259935346) + djkz + StringTable.gike(-259935346), true))
		{
			djla = djkz;
		}
		// Runs last, so the derived value overrides a known-list match.
		if (djkz.Equals(StringTable.gike(-259920280)))
		{
			djla = erc.bral(djkx.ghjk, StringTable.gike(-259988125));
		}
	}

	public override void Attach(HandlerArgs args)
	{
	}
}
