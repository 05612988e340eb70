/*
 * Resolves directories on the local file system. GetDirectory creates the directory if needed and
 * returns it, while CanAccess only checks that the directory exists.
 */
using System;

sealed internal class DirectoryProvider : PathResolver
{
    public DirectoryProvider()
    {
    }

    public override System.IO.DirectoryInfo GetDirectory(String target)
    {
        return System.IO.Directory.CreateDirectory(target);
    }

    public override Boolean CanAccess(String target)
    {
        return System.IO.Directory.Exists(target);
    }
}
