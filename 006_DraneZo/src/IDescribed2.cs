/// <summary>
/// COM-visible contract marked hidden that exposes a description and a title as strings.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Hidden)]
internal interface IDescribed2
{
	string GetDescription();

	string GetTitle();
}
