/*
 * Exposes a list of InMemoryFile objects as a virtual directory: Files returns the list given to
 * the constructor, stored rather than copied, while Directories and Children are always empty.
 */
using System.Collections;
using System.Collections.Generic;
using System.Web.Hosting;

internal sealed class InMemoryDirectory : VirtualDirectory
{
    private readonly IList<InMemoryFile> files;

    public InMemoryDirectory(string virtualPath, IList<InMemoryFile> files)
        : base(virtualPath)
    {
        this.files = files;
    }

    public override IEnumerable Directories
    {
        get { return new ArrayList(); }
    }

    public override IEnumerable Files
    {
        get { return files; }
    }

    public override IEnumerable Children
    {
        get { return new ArrayList(); }
    }
}
