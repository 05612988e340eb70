/// <summary>
/// Scene node that renders its children inside a scaled group. Render opens the group with the
/// aspect ratio, resource and fit flag, renders each child in order, then ends the group. Layout
/// only forwards to each child.
/// </summary>
internal sealed class ScaledVisualGroup : SceneNode
{
    private readonly float aspectRatio;
    private readonly bool fit;

    internal ScaledVisualGroup(float aspectRatio, bool fit)
    {
        this.aspectRatio = aspectRatio;
        this.fit = fit;
    }

    internal override void Render(IGraphicsOps writer)
    {
        writer.__n1e3f6b3d48debfd63e4b8a0f(aspectRatio, GetResource(), fit);
        foreach (SceneNode skinElement in this)
            skinElement.Render(writer);
        writer.End();
    }

    internal override void Layout(
        ref ElementKey annotation,
        ref ObjectMap border)
    {
        foreach (SceneNode skinElement in this)
            skinElement.Layout(ref annotation, ref border);
    }
}
