/// <summary>
/// Reads an ImageSource2 into a RowSet.
/// </summary>
internal interface IPackageReader
{
    RowSet ReadPackage(ImageSource2 source);
}
