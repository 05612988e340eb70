/// <summary>
/// Abstract kyg subclass that reports whether it is ready and yields a zvt result.
/// </summary>
internal abstract class ResultProvider : kyg
{
	public abstract bool IsReady();

	public abstract zvt GetResult();
}
