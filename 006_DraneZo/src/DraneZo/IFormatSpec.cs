/*
 * Named, sized format with pair-wise kerning and spacing lookups; WithSize returns another spec.
 */
namespace DraneZo
{
    internal interface IFormatSpec
    {
        string GetName();
        IFormatSpec WithSize(float size);
        float GetSize();
        float GetKerning(int first, int second);
        float GetSpacing(int first, int second);
    }
}
