namespace Aspose.Cells.Numbers13
{
	/// <summary>
	/// iWork12 protobuf org::apache::iWork13::TSCE::SpanningDependenciesArchive 
	/// </summary>
	internal class TSCESpanningDependenciesArchive
	{
	}
}
