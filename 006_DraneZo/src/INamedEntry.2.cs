/// <summary>
/// COM-visible slice with a read-only name and a long last-modified value.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomMethod]
[Exposure(ExposureLevel.All)]
internal interface INamedEntry : ISlice
{
    string Name { get; }
    long LastModified { get; }
}
