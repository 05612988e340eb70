namespace Aspose.Cells.Numbers13
{
	/// <summary>
	/// iWork12 protobuf org::apache::iWork13::TSCE::VolatileDependenciesArchive 
	/// </summary>
	internal class TSCEVolatileDependenciesArchive
	{
	}
}
