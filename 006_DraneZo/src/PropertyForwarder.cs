/*
 * Forwards scale and offset reads and writes to whatever GetTarget returns, cast to
 * IScaleAdjuster2, and stores nothing itself, so each call sees the target's current state.
 */
using System;

internal sealed class PropertyForwarder : DomNodeBase, IScaleAdjuster2, INodeTree2, IShapeNode, IDisposable
{
    public float GetScale()
    {
        // Casting through object compiles whatever GetTarget's declared type is, but a target that
        // does not implement IScaleAdjuster2 throws InvalidCastException at run time.
        float result = ((IScaleAdjuster2)(object)GetTarget()).GetScale();
        return result;
    }

    public void SetScale(float value)
    {
        IScaleAdjuster2 target = (IScaleAdjuster2)(object)GetTarget();
        target.SetScale(value);
    }

    public System.Tuple<float, float> GetOffset()
    {
        System.Tuple<float, float> result = ((IScaleAdjuster2)(object)GetTarget()).GetOffset();
        return result;
    }

    public void SetOffset(System.Tuple<float, float> value)
    {
        IScaleAdjuster2 target = (IScaleAdjuster2)(object)GetTarget();
        target.SetOffset(value);
    }
}
