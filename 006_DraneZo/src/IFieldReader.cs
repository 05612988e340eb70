/// <summary>
/// Read turns one oge value into a ujt array.
/// </summary>
internal interface IFieldReader
{
	ujt[] Read(oge str);
}
