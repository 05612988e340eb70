/// <summary>
/// Draws with a cdu pen given either a float width or a GlyphKey.
/// </summary>
internal interface IPenDrawer
{
    void Draw(cdu pen, float width);
    void Draw(cdu pen, GlyphKey key);
}
