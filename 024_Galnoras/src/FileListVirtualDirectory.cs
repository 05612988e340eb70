/*
 * Virtual directory whose Files are exactly the list handed to the constructor, while Directories
 * and Children always return a new empty list. The list is held by reference, so later changes
 * made by the caller show through Files.
 */
using System.Collections.Generic;
using System.Web.Hosting;

internal sealed class FileListVirtualDirectory : VirtualDirectory
{
    private readonly IList<BundleFile> virtualFiles;

    public FileListVirtualDirectory(string virtualPath, IList<BundleFile> virtualFiles) : base(virtualPath)
    {
        this.virtualFiles = virtualFiles;
    }

    public override System.Collections.IEnumerable Directories
    {
        get
        {
            return new System.Collections.ArrayList();
        }
    }

    public override System.Collections.IEnumerable Files
    {
        get
        {
            return this.virtualFiles;
        }
    }

    public override System.Collections.IEnumerable Children
    {
        get
        {
            return new System.Collections.ArrayList();
        }
    }
}
