/*
 * Provides a do-nothing factory. Every lookup, whatever name is asked for, yields the one shared
 * NullFactory. That factory hands out shared per-type instances of three discarding objects. Each
 * of those reports an empty label, null source and target, and false from its flag member. Their
 * write and send overloads accept a value, with or without key-value entries, and drop it.
 */
using System.Collections.Generic;

internal sealed class NullFactoryProvider : ProviderBase5
{
	public sealed override ComponentHost2 GetDefaultFactory()
	{
		return NullFactoryProvider.NullFactory.Instance;
	}
	/// <summary>
	/// The name is ignored, so every name maps to the same factory.
	/// </summary>
	public sealed override ComponentHost2 GetFactory(string name)
	{
		return GetDefaultFactory();
	}

	internal sealed class NullFactory : ComponentHost2
	{
		internal static readonly NullFactoryProvider.NullFactory Instance = new NullFactoryProvider.NullFactory();
		[System.Runtime.CompilerServices.SpecialName]
		public sealed override string Label()
		{
			return string.Empty;
		}
		/// <summary>
		/// All three string arguments are ignored; the returned instance depends only on T.
		/// </summary>
		public sealed override OptionBagBase<T> __nab5debcd7a2ca527e02068ef<T>(string first, string second, string third)
		{
			return NullFactoryProvider.NullSender<T>.Instance;
		}
		public sealed override IRecorder2<T> __n71a602ddec2d4c9a1058048d<T>(string first, string second, string third)
		{
			return NullFactoryProvider.NullLogger<T>.Instance;
		}
		public sealed override ChunkWriter2<T> CreateLogger<T>(string first, string second, string third)
		{
			return NullFactoryProvider.NullSink<T>.Instance;
		}
	}
	private sealed class NullLogger<T> : IRecorder2<T>
		where T : struct
	{
		/// <summary>
		/// Static fields of a generic class exist once per closed type, so there is exactly one
		/// instance for each T.
		/// </summary>
		internal static readonly NullFactoryProvider.NullLogger<T> Instance = new NullFactoryProvider.NullLogger<T>();
		[System.Runtime.CompilerServices.SpecialName]
		public sealed override string Label()
		{
			return string.Empty;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public sealed override string Source()
		{
			// Source and Target return null while Label returns an empty string, so callers
			// reading them must allow for null.
			return null;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public sealed override string Target()
		{
			return null;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public sealed override bool __ndedaf8195a72e813e070f5d0()
		{
			return false;
		}
		/// <summary>
		/// Every Write overload discards its arguments and records nothing.
		/// </summary>
		public sealed override void Write(T value)
		{
		}
		public sealed override void Write(T value, KeyValuePair<string, object> entry)
		{
		}
		public sealed override void Write(T value, params KeyValuePair<string, object>[] entries)
		{
		}
	}
	private sealed class NullSink<T> : ChunkWriter2<T>
		where T : struct
	{
		/// <summary>
		/// This is the single instance per T that CreateLogger returns.
		/// </summary>
		internal static readonly NullFactoryProvider.NullSink<T> Instance = new NullFactoryProvider.NullSink<T>();
		[System.Runtime.CompilerServices.SpecialName]
		public sealed override string Label()
		{
			return string.Empty;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public sealed override string Source()
		{
			return null;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public sealed override string Target()
		{
			return null;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public sealed override bool __ndedaf8195a72e813e070f5d0()
		{
			return false;
		}
		/// <summary>
		/// As in the logger, every overload returns without doing anything.
		/// </summary>
		public sealed override void WriteValue(T value)
		{
		}
		public sealed override void WriteValue(T value, KeyValuePair<string, object> entry)
		{
		}
		public sealed override void WriteValues(T value, params KeyValuePair<string, object>[] entries)
		{
		}
	}
	private sealed class NullSender<T> : OptionBagBase<T>
		where T : struct
	{
		internal static readonly NullFactoryProvider.NullSender<T> Instance = new NullFactoryProvider.NullSender<T>();
		[System.Runtime.CompilerServices.SpecialName]
		public sealed override string Label()
		{
			return string.Empty;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public sealed override string Source()
		{
			return null;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public sealed override string Target()
		{
			return null;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public sealed override bool __ndedaf8195a72e813e070f5d0()
		{
			return false;
		}
		/// <summary>
		/// The Send overloads accept and drop the value and any entries.
		/// </summary>
		public sealed override void Send(T value)
		{
		}
		public sealed override void Send(T value, KeyValuePair<string, object> entry)
		{
		}
		public sealed override void Send(T value, params KeyValuePair<string, object>[] entries)
		{
		}
	}
}
