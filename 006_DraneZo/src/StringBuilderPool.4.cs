/*
 * Shares StringBuilder instances through one static object pool. Rent takes a builder and pairs it
 * with the pool, and disposing the returned struct clears the builder and returns it. Callers
 * should stop using Builder after Dispose, because the same instance can be rented again.
 */
using System;
using System.Diagnostics;
using System.Text;

[DebuggerStepThrough]
internal static class StringBuilderPool {
    private static readonly ObjectPool<StringBuilder> pool;

    static StringBuilderPool() {
        pool = new ObjectPool<StringBuilder>(BuilderFactory.Instance.CreateBuilder);
    }

    public static PooledBuilder Rent() {
        return new PooledBuilder(pool.Allocate(), pool);
    }

    internal struct PooledBuilder : IDisposable {
        public readonly StringBuilder Builder;

        private readonly ObjectPool<StringBuilder> owner;

        public PooledBuilder(StringBuilder builder, ObjectPool<StringBuilder> owner) {
            Builder = builder;
            this.owner = owner;
        }

        public override string ToString() {
            return Builder.ToString();
        }

        public void Dispose() {
            StringBuilder builder = Builder;
            // Builders whose capacity grew past 1024 are not returned; they are left to the
            // garbage collector, so large buffers are not kept in the pool.
            if (builder.Capacity <= 1024) {
                builder.Length = 0;
                owner.Free(builder);
            }
        }
    }

    [Serializable]
    private sealed class BuilderFactory {
        public static readonly BuilderFactory Instance = new BuilderFactory();

        internal StringBuilder CreateBuilder() {
            return new StringBuilder();
        }
    }
}
