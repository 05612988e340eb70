/*
 * Flush contract whose generic parameter must be a reference type.
 */
using System.Security.Cryptography.X509Certificates;

internal interface IFlushable<T0> where T0 : class
{
    void Flush();
}
