using System.Runtime.InteropServices;

[ComVisible(true)]
[Dispatch]
[ComPolicy(CompatibilityMode.Scriptable)]
internal interface IFileEntry : INamedItem
{
    string Name { get; }
    long LastModified { get; }
}
