using System;

/// <summary>
/// Binds a fixed set of six entries to SimHandler; binding requests pass unchanged to the base
/// class.
/// </summary>
internal sealed class SimBinding : BindingBase {
    static SimBinding() {
        HandlerType = typeof(SimHandler);
    }
    /// <summary>
    /// Every entry is registered with the default mode; the last two keys are also registered by
    /// CbkBinding.
    /// </summary>
    public override void RegisterSimEntries() {
        acfw(ResourceStrings.yrj(478292857), RegistrationMode.Default);
        acfw(ResourceStrings.yrj(478292228), RegistrationMode.Default);
        acfw(ResourceStrings.yrj(478386669), RegistrationMode.Default);
        acfw(ResourceStrings.yrj(478292291), RegistrationMode.Default);
        acfw(ResourceStrings.yrj(478938094), RegistrationMode.Default);
        acfw(ResourceStrings.yrj(478292305), RegistrationMode.Default);
    }
    public override System.Type GetHandlerType() {
        return HandlerType;
    }
    protected override System.Type GetCoreType() {
        return CoreTypes.bhjs;
    }
    /// <summary>
    /// Adds no behaviour; the base binding logic handles every request.
    /// </summary>
    protected override Token Bind(string name, Token target, Token[] arguments) {
        return base.Bind(name, target, arguments);
    }
}
