/// <summary>
/// Scene node exposing an nad descriptor and its contents as an INumericProperty.
/// </summary>
interface IPageContent : ISceneNode
{
	nad GetDescriptor();

	INumericProperty GetContents();
}
