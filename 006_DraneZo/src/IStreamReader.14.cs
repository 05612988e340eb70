/// <summary>
/// Disposable reader producing an lsr value for a given Alignment.
/// </summary>
internal interface IStreamReader : fyh, System.IDisposable
{lsr Read(Alignment p0);
}
