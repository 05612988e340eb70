/*
 * Lists nine named flags with implicit values 0 to 8, starting at None.
 */
namespace Aspose.Cells
{
	internal enum EncodedFlag
	{
		None,

		Volume,

		SameVolume,

		DownDir,

		UpDir,

		LongVolume,

		StartupDir,

		AltStartupDir,

		LibDir
	}
}
