/// <summary>
/// Get and set pair for an element size as a SizeF.
/// </summary>
internal interface ISizedElement {
	System.Drawing.SizeF GetSize();
	void SetSize(System.Drawing.SizeF p0);
}
