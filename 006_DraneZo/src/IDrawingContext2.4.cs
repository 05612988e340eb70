/// <summary>
/// Drawing contract for positioned, sized and scaled text, for elements and objects, and for access
/// to state and page.
/// </summary>
internal interface IDrawingContext2
{
	mqt GetState();

	void DrawText(byc font, double x, double y, string text, double size, double scale);

	void DrawElement(akl element);

	void DrawObject(IPaintSettings settings);

	bwp GetPage();
}
