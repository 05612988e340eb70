/// <summary>
/// Runs a primary pass and a secondary pass, both parameterless.
/// </summary>
internal interface IWorkflowStep
{
	void RunPrimaryPass();

	void RunSecondaryPass();
}
