/// <summary>
/// Converts an arbitrary object into a zzs.
/// </summary>
internal interface IObjectConverter
{
	zzs ConvertObject(object value);
}
