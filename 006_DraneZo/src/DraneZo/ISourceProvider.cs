/*
 * Supplies a Converter2 source object through a single accessor method.
 */
namespace DraneZo
{
    internal interface ISourceProvider
    {
        Converter2 GetSource();
    }
}
