/*
 * Defines fixed-size value types: each block struct declares one field, but StructLayout Size
 * reserves the whole byte count, so the remaining bytes are reached by pointer arithmetic from
 * that field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal static partial class SizedLayouts
{
	internal partial struct Blocks
	{
		/// <summary>
		/// With Size 18 and a one-byte field, 17 bytes follow Value.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Size = 18), UnsafeValueType]
		public struct ByteBlock18
		{
			public byte Value;
		}

		/// <summary>
		/// 32 bytes hold eight uints, and Value is the first of them.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Size = 32), UnsafeValueType]
		public struct UIntBlock32
		{
			public uint Value;
		}

		[StructLayout(LayoutKind.Sequential, Size = 16), UnsafeValueType]
		public struct IntBlock16
		{
			public int Value;
		}

		[StructLayout(LayoutKind.Sequential, Size = 24), UnsafeValueType]
		public struct UIntBlock24
		{
			public uint Value;
		}

		[StructLayout(LayoutKind.Sequential, Size = 12), UnsafeValueType]
		public struct UIntBlock12
		{
			public uint Value;
		}
	}

	internal struct IntQuintet
	{
		public int First;

		public int Second;

		public int Third;

		public int Fourth;

		public int Fifth;
	}

	internal struct HandlePair
	{
		public SizedLayouts.RecordHeader Header;

		public SizedLayouts.RecordFooter Footer;

		/// <summary>
		/// The size of this untyped pointer follows the process pointer width, so HandlePair's size
		/// does too.
		/// </summary>
		public unsafe void* Handle;
	}
}
