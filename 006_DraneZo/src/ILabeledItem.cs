/// <summary>
/// Extends xnk with a read/write string label and bse metadata.
/// </summary>
internal interface ILabeledItem : xnk
{
	string GetLabel();

	void SetLabel(string label);

	bse GetMetadata();

	void SetMetadata(bse metadata);
}
