/// <summary>
/// Runs the step: hands exkt a zuy built from exko and exkp, then flags exkp, lets nze.dsro fill a
/// fresh list, and passes that list to exkp when it is a jka.
/// </summary>
internal sealed class EmitStep : sgn
{
	internal override sgn Execute(System.Collections.Generic.List<string> names = null)
	{
		exkt(new zuy(exko, exkp));
		__nd112ab38b26e0e7db892acff(names);
		return this;
	}

	internal override void __nd112ab38b26e0e7db892acff(System.Collections.Generic.List<string> names)
	{
		exkp.__n79766b41c961500d83303db6(true);
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
		nze.dsro(StringTable2.GetString2(2121075724), LengthParser.ssr.fadu, list);
		if (exkp is jka)
		{
			((jka)exkp).cqpe(list);
		}
	}
}
