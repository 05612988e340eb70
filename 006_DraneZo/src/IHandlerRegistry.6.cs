/// <summary>
/// Script-visible registry exposing context, settings, resources and events, and taking handlers
/// through overloads for IHandler2 and IHandlerAsync.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), ComInterfaceType(ComponentPriority.Low)]
internal interface IHandlerRegistry
{
    IContext GetContext();
    ISettings GetSettings();
    IResources GetResources();
    IEvents GetEvents();
    void Register(IHandler2 handler);
    void Register(IHandlerAsync handler);
}
