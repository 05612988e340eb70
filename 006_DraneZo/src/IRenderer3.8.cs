/// <summary>
/// Render is overloaded for five argument types, chosen at compile time by the static type of the
/// argument.
/// </summary>
internal interface IRenderer3
{
    void Render(bau p0);
    void Render(ahv p0);
    void Render(ehk p0);
    void Render(nue p0);
    void Render(wzi p0);
}
