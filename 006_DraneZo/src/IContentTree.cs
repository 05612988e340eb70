/// <summary>
/// Holds an IBitReader presenter, which HasPresenter checks for, and runs or exports content as
/// Job2 tasks using irt options.
/// </summary>
internal interface IContentTree
{
	IBitReader GetPresenter();

	void SetPresenter(IBitReader presenter);

	bool HasPresenter();

	Job2 Execute(irt options);

	lad ExportNode(irt options, ChildNode node);

	Job2 RunExportTask();
}
