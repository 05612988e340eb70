internal sealed class VisibilityRule : RuleBase {
	/// <summary>
	/// Never matches, but marks the output suppressed as a side effect of the check.
	/// </summary>
	public override bool IsMatch(Element2 instance, RuleContext node) {
		node.SetOutput(OutputKind.Suppressed);
		return false;
	}

	/// <summary>
	/// Marks the element handled and skips its children, so nothing beneath it is processed.
	/// </summary>
	public override bool IsValid(Element2 instance, RuleContext node) {
		node.GetState().SetHandled(true);
		node.SkipChildren();
		return false;
	}
}
