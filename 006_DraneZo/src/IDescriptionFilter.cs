/*
 * Declares a predicate that accepts or rejects items constrained to IDescriptionPair.
 */
using DraneZo;

internal interface IDescriptionFilter<T0> where T0 : IDescriptionPair
{
    bool Accept(T0 item);
}
