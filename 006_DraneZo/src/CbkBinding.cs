using System;

/// <summary>
/// Binds two entries to CbkHandler as the listener type, sharing the core type with SimBinding.
/// </summary>
internal sealed class CbkBinding : BindingBase {
    static CbkBinding() {
        ListenerType = typeof(CbkHandler);
    }
    public override void RegisterCbkEntries() {
        // Same keys as the last two in SimBinding.
        acfw(ResourceStrings.yrj(478938094), RegistrationMode.Default);
        acfw(ResourceStrings.yrj(478292305), RegistrationMode.Default);
    }
    public override System.Type GetListenerType() {
        return ListenerType;
    }
    protected override System.Type GetCoreType() {
        return CoreTypes.bhjs;
    }
}
