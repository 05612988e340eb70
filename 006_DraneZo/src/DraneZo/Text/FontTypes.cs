/*
 * Lists font file types: TTF is 0 and OTF is 1.
 */
namespace DraneZo.Text
{
    public enum FontTypes
    {
        TTF = 0,
        OTF = 1
    }
}
