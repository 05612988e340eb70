/// <summary>
/// Takes a uif in Initialize and has one callback per resource kind: fonts, images, forms,
/// patterns, shadings, colour spaces and graphics states.
/// </summary>
internal interface IResourceHandler : IGraphicsStateSource
{
    void Initialize(uif p0);
    void OnFont(dmb p0);
    void OnImage(dmb p0);
    void OnForm(dmb p0);
    void OnPattern(dmb p0);
    void OnShading(dmb p0);
    void OnColorSpace(jch p0);
    void OnGraphicsState(jch p0);
}
