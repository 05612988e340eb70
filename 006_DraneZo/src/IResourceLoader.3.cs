/// <summary>
/// Contract for loading content into a wiz context from an abph source, a path or a stream.
/// </summary>
internal interface IResourceLoader {
    nar<hzt.hzu, wiz> Load(wiz context, abph source);
    nar<hzt.hzu, wiz> Load(wiz context, string path);
    nar<hzt.hzu, wiz> Load(wiz context, System.IO.Stream stream);
}
