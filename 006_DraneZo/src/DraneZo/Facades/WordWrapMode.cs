/*
 * Chooses between default wrapping (0) and wrapping by words (1).
 */
namespace DraneZo.Facades
{
    public enum WordWrapMode
    {
        Default = 0,
        ByWords = 1
    }
}
