/// <summary>
/// Abstract, script-visible handler base: CanHandle reports whether it applies to a host
/// environment, and Handle acts on it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[pmt(kar.Declared)]
internal abstract class ActionHandler
{
    public abstract bool CanHandle(IHostEnvironment environment);
    public abstract wmz Handle(IHostEnvironment environment);
}
