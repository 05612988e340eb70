/// <summary>
/// Disposable loader that turns a string and a boolean flag into a hav value.
/// </summary>
internal interface IFontLoader : System.IDisposable
{hav LoadFont(string p0, bool p1);
}
