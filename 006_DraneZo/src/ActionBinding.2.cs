/// <summary>
/// Holds a primary action, an optional secondary action and an optional annotation provider; the
/// shorter constructors leave the fields they don't take at their default values.
/// </summary>
internal sealed class ActionBinding
{
	public ActionType PrimaryAction;

	public ActionType SecondaryAction;

	public AnnotationProvider Annotator;

	public ActionBinding(ActionType primaryAction, ActionType secondaryAction, AnnotationProvider annotator)
	{
		PrimaryAction = primaryAction;
		SecondaryAction = secondaryAction;
		Annotator = annotator;
	}

	public ActionBinding(ActionType primaryAction, ActionType secondaryAction)
	{
		PrimaryAction = primaryAction;
		SecondaryAction = secondaryAction;
	}

	public ActionBinding(ActionType primaryAction)
	{
		PrimaryAction = primaryAction;
	}
}
