/// <summary>
/// A step that keeps one ConfigSection and, when run, passes it to CollapseGroups, ignores the
/// stack and returns true.
/// </summary>
[global::System.Serializable]
internal sealed class ContextApplyStep : FontEmbedder
{
	private ConfigSection _section;
	public ContextApplyStep(ConfigSection section)
	{
		_section = section;
	}
	public override string GetStepName()
	{
		return "qeele";
	}
	public override bool ThrowUnsupported(EvalStack stack)
	{
		CollapseGroups(_section);
		return true;
	}
}
