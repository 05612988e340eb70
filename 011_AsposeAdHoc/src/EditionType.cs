namespace Aspose.AdHoc
{
	/// <summary>
	/// Licensed editions, lowest first: License.CheckEdition compares them by order and casts them
	/// by number to Aspose.Win32.EditionType.
	/// </summary>
	public enum EditionType
	{
		Professional = 0,
		Enterprise = 1
	}
}
