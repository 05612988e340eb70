/*
 * Archive settings with Perform from IActionable, and Decompress returning CompressedItems.
 */
namespace Galnoras.Engine.Archivers
{
    public interface IArchiver : IActionable
    {
        string[] FilePaths { get; set; }

        string ArchivePath { get; set; }

        bool StoreRelativePath { get; set; }

        CompressedItems Decompress();
    }
}
