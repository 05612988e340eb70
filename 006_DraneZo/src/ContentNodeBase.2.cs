/// <summary>
/// Abstract lwp subclass that requires each subclass to supply an internal Name.
/// </summary>
abstract class ContentNodeBase : lwp
{
    internal abstract string Name();
}
