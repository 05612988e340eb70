/*
 * Flag test that returns true when value shares any bit with flag.
 */
namespace DraneZo.Annotations;

public static class PrinterMarksKindExtensions
{
    public static bool HasFlagFast(this PrinterMarksKind value, PrinterMarksKind flag)
        => (value & flag) != 0;
}
