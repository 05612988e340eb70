/// <summary>
/// Declares four parameterless void calls named begin, update, end and reset.
/// </summary>
internal interface IRenderStage
{
	void BeginStage();

	void UpdateStage();

	void EndStage();

	void ResetStage();
}
