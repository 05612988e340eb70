using System.IO;

using DraneZo;

/// <summary>
/// Three overloads load from a provider, a string or a stream, and all return the same result type.
/// </summary>
internal interface IItemLoader
{
    vyy<qlz.qma, rmv> Load(rmv p0, IStreamProvider3 p1);

    vyy<qlz.qma, rmv> Load(rmv p0, string p1);

    vyy<qlz.qma, rmv> Load(rmv p0, Stream p1);
}
