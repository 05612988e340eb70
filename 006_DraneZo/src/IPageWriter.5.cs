internal interface IPageWriter {
	/// <summary>
	/// Writes one DraneZo page using the supplied processor.
	/// </summary>
	void WritePage(DraneZo.Page page, IPageProcessor processor);
}
