/// <summary>
/// Converts one shape object into an object of another type.
/// </summary>
internal interface IShapeConverter
{
	lac ConvertShape(nhm shape);
}
