/*
 * Disposable typed object that also reports a string name.
 */
namespace DraneZo
{
    internal interface ITextNameSource : IHasType, System.IDisposable
    {
        string GetName();
    }
}
