/*
 * Lends StringBuilders from one shared pool. Disposing the borrowed struct clears the builder and
 * returns it to the pool.
 */
using System;
using System.Diagnostics;
using System.Text;

[DebuggerStepThrough]
internal static class StringBuilderPool2 {
	private static readonly ObjectPool4<StringBuilder> pool;

	static StringBuilderPool2() {
		pool = new ObjectPool4<StringBuilder>(new ObjectPool4<StringBuilder>.ObjectFactory(() => new StringBuilder()));
	}

	public static PooledBuilder Borrow() {
		return new PooledBuilder(pool.Get(), pool);
	}

	internal struct PooledBuilder : IDisposable {
		public readonly StringBuilder Builder;
		private readonly ObjectPool4<StringBuilder> owner;

		public PooledBuilder(StringBuilder builder, ObjectPool4<StringBuilder> owner) {
			Builder = builder;
			this.owner = owner;
		}

		public override string ToString() {
			return Builder.ToString();
		}

		public void Dispose() {
			StringBuilder builder = Builder;
			// A builder that has grown beyond 1024 capacity is not returned to the pool, which
			// keeps large buffers out of it.
			if (builder.Capacity <= 1024) {
				builder.Length = 0;
				owner.Return(builder);
			}
		}
	}
}
