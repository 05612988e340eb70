/// <summary>
/// Three Open overloads take rcs options plus an opener, a path or a stream.
/// </summary>
internal interface IStreamLoader {
    mvo<vkh.vki, rcs> Open(rcs options, IStreamOpener opener);
    mvo<vkh.vki, rcs> Open(rcs options, string path);
    mvo<vkh.vki, rcs> Open(rcs options, System.IO.Stream stream);
}
