/*
 * Lists three key size choices, with the values 0, 1 and 2.
 */
namespace DraneZo.Facades
{
    public enum KeySize
    {
        x40 = 0,
        x128 = 1,
        x256 = 2
    }
}
