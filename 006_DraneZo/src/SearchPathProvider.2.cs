/*
 * Supplies the directories searched for cmaps data. For the Default platform value it returns two
 * paths from kjn without checking them. For Linux and Windows it returns, in listed order, only
 * the fixed candidates that exist, and any other value throws.
 */
using System;

internal static class SearchPathProvider
{
    private static readonly string[] WindowsDirectories;
    private static readonly string[] UnixDirectories;

    static SearchPathProvider()
    {
        // Apart from the UNC share, the Windows candidates are relative, so Directory.Exists
        // resolves them against the current working directory.
        string[] a = new string[]
        {
              @"\\ARCHI\Typograf\CMS\Projects\WebPrint\Aspose.DumpSDK\data\cmaps",
              @".\data\cmaps",
              @"..\..\..\..\data\cmaps",
              @"..\..\..\..\..\data\cmaps",
              @"..\..\..\..\..\..\data\cmaps"
        };
        string[] b = new string[]
        {
            "/opt/share/aspose-dumpsdk-cppsdk/data/cmaps",
            "/opt/share/aspose-dumpsdk-cppsdk/data/cmaps-oracle-2020",
            "/usr/share/aspose-dumpsdk-cppsdk/data/cmaps",
            "/usr/share/aspose-dumpsdk-cppsdk/data/cmaps-oracle-2020"
        };
        WindowsDirectories = a;
        UnixDirectories = b;
    }

    public static string[] GetExistingDirectories()
    {
        switch (kjn.cwhq())
        {
            case prg.Default:
                return new string[] { kjn.cwhs(), kjn.cwht() };
            case prg.Linux:
                return FilterExisting(UnixDirectories);
            case prg.Windows:
                return FilterExisting(WindowsDirectories);
        }
        throw new InvalidOperationException("Unsupported plugin type");
    }

    private static string[] FilterExisting(string[] a)
    {
        // When no candidate exists, the result is an empty array rather than null.
        System.Collections.Generic.List<string> b = new System.Collections.Generic.List<string>();

        foreach (string item in a)
        {
            if (System.IO.Directory.Exists(item))
            {
                b.Add(item);
            }
        }

        return b.ToArray();
    }
}
