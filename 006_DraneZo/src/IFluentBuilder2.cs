/// <summary>
/// Fluent page-factory builder whose name and region setters return the builder, with integer and
/// float region overloads.
/// </summary>
internal interface IFluentBuilder2 : IPageFactory
{
	IFluentBuilder2 WithName(string name);
	IFluentBuilder2 WithRegion(string name, int x, int y, int width, int height);
	IFluentBuilder2 WithRegion(string name, float x, float y, float width, float height);
}
