/// <summary>
/// Eight Resolve overloads pair four path kinds (PropertyPath, KeyPath, IndexPath, Accessor) with
/// either a string or an IZipArchive source. Every overload takes a ResolveContext and returns a
/// Binding.
/// </summary>
internal interface IReferenceResolver
{
    Binding Resolve(ResolveContext p0, PropertyPath p1, string p2);
    Binding Resolve(ResolveContext p0, PropertyPath p1, IZipArchive p2);
    Binding Resolve(ResolveContext p0, KeyPath p1, string p2);
    Binding Resolve(ResolveContext p0, KeyPath p1, IZipArchive p2);
    Binding Resolve(ResolveContext p0, IndexPath p1, string p2);
    Binding Resolve(ResolveContext p0, IndexPath p1, IZipArchive p2);
    Binding Resolve(ResolveContext p0, Accessor p1, string p2);
    Binding Resolve(ResolveContext p0, Accessor p1, IZipArchive p2);
}
