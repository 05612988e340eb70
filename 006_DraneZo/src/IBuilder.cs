using System.Collections.Generic;

internal interface IBuilder
{
    void Build(List<pzm> items, xqj options);

    void Emit(aqs item);

    /// <summary>
    /// Nothing in the interface enforces calling Begin before Emit or End after it.
    /// </summary>
    void Begin();

    void End();
}
