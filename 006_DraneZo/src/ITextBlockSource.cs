/// <summary>
/// COM-visible holder of a settable TextBlock and a read-only BlockLayout.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Attribute2(IAttributeValue2.All)]
internal interface ITextBlockSource
{
	TextBlock GetBlock();
	void SetBlock(TextBlock block);
	BlockLayout GetLayout();
}
