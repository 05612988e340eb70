/// <summary>
/// Links a name-providing source to a plugin target and reports whether it is resolved.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceKind(VersionLevel.Level1)]
internal interface IResolver6
{
    INameProvider2 GetSource();

    IPluginDescriptor GetTarget();

    bool IsResolved();
}
