/// <summary>
/// Abstract aaer subclass that requires each derived class to supply a display name string.
/// </summary>
internal abstract class NamedResource : aaer
{
    internal abstract string GetDisplayName();
}
