using DraneZo;


using System.IO;

/// <summary>
/// Loads from a Stream. Resetting comes from IResettable4.
/// </summary>
internal interface IStreamLoader : IResettable4 {
    void Load(System.IO.Stream p0);

    void Apply(cxh p0);
}
