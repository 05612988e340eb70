/// <summary>
/// A blob-like resource with a Name and a long LastModified value.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Dom]
[JsAccess(JsExposureKind.Full)]
internal interface INamedResource : IBlobLike
{
	string Name { get; }

	long LastModified { get; }
}
