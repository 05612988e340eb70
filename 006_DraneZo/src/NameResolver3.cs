/*
 * Looks up RequestedName in four two-column string tables, searched in order, and sets
 * ResolvedName from the first row whose second column matches.
 */
using System;

internal sealed class NameResolver3 : ModelBase
{
	public override void Resolve()
	{
		// Column 1 holds the name to match and column 0 the result. An earlier table or row wins
		// on duplicates, and when nothing matches, ResolvedName keeps its previous value.
		for (int i = 0; i <= this.firstMap.GetUpperBound(0); i++)
		{
			if (this.firstMap[i, 1].Equals(this.RequestedName))
			{
				this.ResolvedName = this.firstMap[i, 0];
				return;
			}
		}
		for (int j = 0; j <= this.secondMap.GetUpperBound(0); j++)
		{
			if (this.secondMap[j, 1].Equals(this.RequestedName))
			{
				this.ResolvedName = this.secondMap[j, 0];
				return;
			}
		}
		for (int k = 0; k <= this.thirdMap.GetUpperBound(0); k++)
		{
			if (this.thirdMap[k, 1].Equals(this.RequestedName))
			{
				this.ResolvedName = this.thirdMap[k, 0];
				return;
			}
		}
		for (int l = 0; l <= this.fourthMap.GetUpperBound(0); l++)
		{
			if (this.fourthMap[l, 1].Equals(this.RequestedName))
			{
				this.ResolvedName = this.fourthMap[l, 0];
				return;
			}
		}
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}

	private string[,] firstMap;

	private string[,] secondMap;

	private string[,] thirdMap;

	private string[,] fourthMap;
}
