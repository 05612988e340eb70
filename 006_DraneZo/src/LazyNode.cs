using System;
using System.Runtime.CompilerServices;

/// <summary>
/// A value descriptor whose value is computed on first access.
/// </summary>
internal sealed class LazyNode : ValueDescriptor
	{
		private readonly object state;
		private readonly Func<object, ScriptValue2> factory;

		/// <summary>
		/// Initializes a new instance of the <see cref="LazyNode"/> class.
		/// </summary>
		/// <param name="state">The state passed to the factory.</param>
		/// <param name="factory">The factory computing the value.</param>
		/// <param name="options">The flags.</param>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		internal LazyNode(object state, Func<object, ScriptValue2> factory, BindingFlags2 options) : base((ScriptValue2) null,
			options | BindingFlags2.CustomValue)
		{
			// The NonData flag is cleared even if the caller passed it, after the base adds
			// CustomValue.
			flags &= ~BindingFlags2.NonData;
			this.state = state;
			this.factory = factory;
		}

		[SpecialName]
		protected internal override ScriptValue2 ComputeValue()
		{
			// The factory runs on first read only; a null result is not cached, so the factory
			// runs again on the next read.
			if (bcek == null)
				bcek = factory(state);

			return bcek;
		}

		[SpecialName]
		protected internal override void NotifyValueSet(ScriptValue2 value)
		{
			// An assigned value replaces the cache; assigning null makes the next read call the
			// factory again.
			bcek = value;
		}
	}
