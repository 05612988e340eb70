/*
 * Processes a pnp<T0> value, with T0 constrained to def.
 */
#pragma warning disable
internal interface IPipeline<T0> where T0: def
{
    void Process(pnp<T0> value);
}
