/// <summary>
/// Static predicates over drawing objects: HasNoContent is true when the object's own check,
/// HasInvalidBounds or HasChildren holds, tested in that order and stopping at the first true.
/// </summary>
internal sealed class ValidityChecks
{
    public static bool HasNoContent(IDocumentHolder2 aDrawObj)
    {
        if (aDrawObj.__nb1963f098d235c72b9f4fdbe()
            || HasInvalidBounds(aDrawObj) == true
            || HasChildren(aDrawObj) == true)
        {
            return true;
        }
        return false;
    }

    public static bool HasInvalidBounds(IDocumentHolder2 aDrawObj)
    {
        // A missing tree counts as valid; only a present tree whose ffry returns false is invalid.
        if (aDrawObj.GetTree() != null && aDrawObj.GetTree().ffry() == false)
        {
            return true;
        }
        return false;
    }

    public static bool HasChildren(IDocumentHolder2 aDrawObj)
    {
        // A null result and a count of zero both give false.
        if (aDrawObj.__n9706d7f453362f6b42adca51() != null && aDrawObj.__n9706d7f453362f6b42adca51().GetChildCount() != 0)
        {
            return true;
        }
        return false;
    }
    public static bool IsBound(GraphicsPath2 aParent)
    {
        // True when either value is present.
        if (aParent.__n667b7d698a93aeaba841b06a() != null
            || aParent.GetStrokePaint() != null)
        {
            return true;
        }
        return false;
    }
}
