/// <summary>
/// Abstract base holding a target report element, text fields and state flags as public fields,
/// with Apply left to subclasses.
/// </summary>
internal abstract class ModelBase
{
	public ReportElement target;

	public string key;

	public string text;

	public string title;

	public string hint;

	public bool isActive;

	public bool isVisible;

	public bool isEnabled;

	public bool isLocked;

	public bool isDirty;

	public abstract void Apply();

	public abstract void __nf63639a1497252807e5ada94(ReportElement element);

	public static string Blank = string.Empty;
}
