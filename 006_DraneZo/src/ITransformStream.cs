/*
 * Chained, stateful stream exposing its input and output TransformEntry arrays and their counts.
 */
using System;

internal interface ITransformStream : IChainEnumerator, IStateful, IDisposable
{
    int     GetInputCount();
    int     GetOutputCount();
    TransformEntry[] GetInputs();
    TransformEntry[] GetOutputs();
}
