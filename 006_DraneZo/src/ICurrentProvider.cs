/*
 * Declares a covariant source of a current T0 value, so a provider of a derived type can stand in
 * for a provider of its base type.
 */
using DraneZo;

internal interface ICurrentProvider<out T0>
{
    T0 Current();
}
