using System;

internal sealed partial class EmptyTypeBinding : HostBindingBase
{
    static EmptyTypeBinding()
    {
        axmw = typeof(nip);
    }

    /// <summary>
    /// Nothing needs registering for this binding.
    /// </summary>
    public override void Setup()
    {
    }

    public override Type GetBoundType()
    {
        return axmw;
    }

    protected override Type GetBaseType()
    {
        return HostObjectBinding.hdkType;
    }
}
