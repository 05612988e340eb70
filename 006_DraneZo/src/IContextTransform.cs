/// <summary>
/// ComVisible exposes this interface to COM clients as well as under its script name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[bdb]
[Config((ElementFlags)1)]
internal interface IContextTransform
{
    /// <summary>This method is called to set the current transformation matrix.</summary>
    /// <param name="transform">The new current transformation matrix.</param>
    [DomName("setTransform")]
    void SetTransform(ktf transform);
}
