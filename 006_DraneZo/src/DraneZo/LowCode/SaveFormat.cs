/*
 * Chooses Doc (0) or DocX (1) as the output format.
 */
namespace DraneZo.LowCode
{
    public enum SaveFormat
    {
        Doc,
        DocX
    }
}
