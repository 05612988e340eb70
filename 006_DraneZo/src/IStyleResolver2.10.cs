/// <summary>
/// Resolves a StrokeDrawable for a render target; Parent returns another IStyleResolver2.
/// </summary>
internal interface IStyleResolver2
{
    [Localizable(true)]
    StrokeDrawable Resolve(RenderTarget2 target);

    IStyleResolver2 Parent();
}
