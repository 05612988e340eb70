/// <summary>
/// Loads into a target from stream options, a file path or a stream.
/// </summary>
internal interface IStreamLoader {
    IStreamResult<hae.haf, dsm> Load(dsm target, IStreamOptions options);
    IStreamResult<hae.haf, dsm> Load(dsm target, string path);
    IStreamResult<hae.haf, dsm> Load(dsm target, System.IO.Stream stream);
}
