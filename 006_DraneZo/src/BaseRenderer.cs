/// <summary>
/// Abstract COM-visible renderer that re-declares Apply as an abstract override, so every concrete
/// subclass must implement Apply itself, whatever RendererRoot provides.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Reveal(RevealOrder.Optimize)]
internal abstract class BaseRenderer : RendererRoot
{
    public abstract override void Apply(RenderTarget target);
}
