/*
 * Opens and returns an lsf stream object through one method.
 */
namespace DraneZo
{
    internal interface IStreamSource
    {
        lsf OpenStream();
    }
}
