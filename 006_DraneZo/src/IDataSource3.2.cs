/*
 * A source that reports its name and a rectangle description.
 */
using DraneZo;

internal interface IDataSource3
{
	IRectangleInfo GetRectangle();

	string GetName();
}
