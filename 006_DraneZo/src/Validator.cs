/// <summary>
/// Abstract page element reporting validity and producing a TextPath result.
/// </summary>
internal abstract class Validator : IPageElement
{
public abstract bool IsValid();
public abstract TextPath GetResult();
}
