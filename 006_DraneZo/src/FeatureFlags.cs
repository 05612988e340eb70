/*
 * Holds two independent boolean flags, both false until set, each read and written through a plain
 * get and set pair, and reports the Features context. Its other overrides return constants, so the
 * object always reports itself as dirty and default.
 */
using System;

internal sealed class FeatureFlags : ncs, IVisibilityState, IBindable, IDocumentObject, System.IDisposable
{
    private bool featuredValue = false;

    private bool featuredCross = false;

    public override bool __n7305145360ee3eefa3534250()
    {
        return true;
    }

    public override bool IsDirty()
    {
        return true;
    }

    public override bool IsDefault()
    {
        return true;
    }

    /// <summary>
    /// A new two-element array is built on every call.
    /// </summary>
    public override System.Type[] GetTypes()
    {
        return new System.Type[] {typeof(crv), typeof(fgr)};
    }

    public bool GetVisible4()
    {
        return this.featuredValue;
    }

    public void SetVisible4(bool flag)
    {
        featuredValue = flag;
    }

    public bool GetEnabled()
    {
        return this.featuredCross;
    }

    public void SetEnabled(bool flag)
    {
        featuredCross = flag;
    }

    public override ElementKind10 GetContext()
    {
        return ElementKind10.Features;
    }
}
