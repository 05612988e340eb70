/*
 * T is covariant, so an IProvider of a derived type can be assigned to one of its base type.
 */
using System.Resources;

internal interface IProvider<out T>
{
    T Provide();
}
