/*
 * Declares a one-argument delegate that maps a T0 to a TResult.
 */
namespace GalnoRas.Conversion.Contracts
{
    public delegate TResult Func<in T0, out TResult>(T0 arg0);
}
