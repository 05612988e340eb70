using DraneZo;

using DraneZo.Text;

/// <summary>
/// Exposes only Flush, so callers can flush without knowing the concrete type.
/// </summary>
internal interface IFlushable
{
    void Flush();
}
