/*
 * COM-visible blob description that adds a name and a long last-modified value.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[yov]
[Provider(ProviderKind.All)]
internal interface IFileEntry : IBlobInfo
{
    string Name { get; }
    long LastModified { get; }

}
