/// <summary>
/// Page pipeline hooks: Begin, ProcessPage taking a page and an sps argument, and FinishPage.
/// </summary>
internal interface IPageProcessor
{void ProcessPage(DraneZo.Page p0, sps p1);
	void FinishPage(DraneZo.Page p0);
	void Begin();
}
