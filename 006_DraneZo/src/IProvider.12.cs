/*
 * Resolves a bls into a zjv.
 */
using DraneZo;

internal interface IProvider
{
    zjv Resolve(bls p0);
}
