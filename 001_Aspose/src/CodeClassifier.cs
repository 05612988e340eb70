/*
 * Holds one static check, IsSpecialCode, which is true only for codes 11, 12 and 20.
 */
using Aspose.Cells.Rendering;

internal abstract class CodeClassifier
{
    protected CodeClassifier()
    {
    }
    public static bool IsSpecialCode(int type)
    {
        if (type == 11 || type == 12 || type == 20)
            return true;
        else
            return false;
    }
}
