/*
 * Scene group that renders its children between a width-with-style call using its scale and a
 * Reset.
 */
using System;
using System.Text;

internal sealed class ScaledGroup : SceneNode
{
    private readonly float scale;
    internal ScaledGroup(float scale)
    {
        this.scale = scale;
    }

    internal override void AddChild(SceneNode child)
    {
        // Only ScaledVisualGroup children are accepted; any other child throws ArgumentException.
        if (!(child is ScaledVisualGroup))
        {
            throw new ArgumentException(StringDecoder2.GetString(1580669817));
        }
        base.AddChild(child);
    }

    internal override void Render(IGraphicsOps graphics)
    {
        graphics.SetWidthWithStyle(scale, GetResource());
        foreach (SceneNode item in this)
        {
            item.Render(graphics);
        }
        // Reset runs after all children, so every child renders under this group's setting.
        graphics.Reset();
    }

    internal override void Layout(ref ElementKey key, ref ObjectMap map)
    {
        foreach (SceneNode item in this)
        {
            item.Layout(ref key, ref map);
        }
    }
}
