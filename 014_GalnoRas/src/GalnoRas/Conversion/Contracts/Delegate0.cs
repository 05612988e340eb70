/*
 * Declares a parameterless delegate returning a TResult.
 */
namespace GalnoRas.Conversion.Contracts
{
    public delegate TResult Func<out TResult>();
}
