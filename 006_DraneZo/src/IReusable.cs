internal interface IReusable
{
    bool IsReady();

    /// <summary>
    /// Acquire returns object, so callers must cast the result themselves.
    /// </summary>
    object Acquire();

    void Reset();
}
