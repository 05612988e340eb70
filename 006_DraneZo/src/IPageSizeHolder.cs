/// <summary>
/// Gets and sets a page size as a float SizeF.
/// </summary>
internal interface IPageSizeHolder {
	System.Drawing.SizeF GetPageSize();
	void SetPageSize(System.Drawing.SizeF size);
}
