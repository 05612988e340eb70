/// <summary>
/// Keeps a source string and an action; Execute converts the source to an int through Formatter and
/// stores the number's text in ancr.
/// </summary>
internal sealed class ParseIntTask : ResourceBase
{
	public ParseIntTask(string source, ActionBase3 action)
	{
		this.ancq = source;
		this.anco = action;
		this.ancp = StringTable5.Lookup(-844736497);
		this.anct = true;
		this.ancv = false;
	}

	public override void Execute()
	{
		int num = Formatter.cung(StringTable5.Lookup(-844727273), this.ancq);
		this.ancr = num.ToString();
	}

	public override void Attach(ActionBase3 action)
	{
	}
}
