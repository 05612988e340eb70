/// <summary>
/// Steps brqg forward and returns brqm at that index, or -1 once brqg equals brqj - 1.
/// </summary>
internal sealed class SequenceReader : fvj
{
	public override int ReadNext()
	{
		bool flag = this.brqg == this.brqj - 1;
		int result;
		if (flag)
		{
			result = -1;
		}
		else
		{
			this.brqg++;
			result = this.brqm[this.brqg];
		}
		return result;
	}
}
