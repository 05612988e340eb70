/*
 * COM-visible file entry with a name and a last-modified value held as a long.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[nic]
[ExtensionKind((ElementKind)3)]
internal interface IStoredFile : pkj {
    string Name {
        get;
    }
    long LastModified {
        get;
    }

}
