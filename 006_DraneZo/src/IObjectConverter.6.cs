/// <summary>
/// Converts any object into a gyu value using a wri context.
/// </summary>
internal interface IObjectConverter
{
	gyu Convert(object value, wri context);
}
