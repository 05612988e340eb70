/*
 * Processes an array of IConverterPair items in one batch; T0 is contravariant.
 */
#pragma warning disable

internal interface IBatchProcessor<in T0> where T0: IConverterPair
{
    void ProcessBatch(T0[] items);
}
