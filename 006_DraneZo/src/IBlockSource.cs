/*
 * Exposes a single method returning an array of ITransformResult blocks.
 */
using System.Runtime.CompilerServices;

       internal interface IBlockSource
    {
        ITransformResult[] GetBlocks();
    }
