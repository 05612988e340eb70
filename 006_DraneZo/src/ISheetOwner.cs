/// <summary>
/// COM-visible, read-only access to a jwe sheet.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Attribute2((IAttributeValue2)3)]
internal interface ISheetOwner
{
	jwe Sheet
	{
		get;
	}
}
