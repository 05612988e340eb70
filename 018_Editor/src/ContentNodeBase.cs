/// <summary>
/// Abstract element node base that exposes only a protected empty constructor.
/// </summary>
internal abstract class ContentNodeBase : ElementNodeBase
{
    protected ContentNodeBase()
    {
    }
}
