/*
 * Supplies object pools sized by a parallelism value that defaults to twice the processor count,
 * for example 16 on eight cores, and can be changed with SetParallelism.
 */
using System;

internal sealed partial class ParallelismProvider : ResourceFactory {
    public ParallelismProvider() {
        parallelism = System.Environment.ProcessorCount * 2;
    }
    internal int GetParallelism() {
        return parallelism;
    }
    internal void SetParallelism(int value) {
        parallelism = value;
    }
    public override ValueHolder6<T> CreateQueue<T>(IFinder<T> finder) {
        ObjectPool<T> pool = new ObjectPool<T>(finder, GetParallelism());
        return pool;
    }
}
