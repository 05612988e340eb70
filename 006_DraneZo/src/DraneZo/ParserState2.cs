/*
 * Parser state that starts with zero flags, zero depth and its own new hnv context, so no context
 * is shared between instances.
 */
using System;

namespace DraneZo
{
	internal sealed class ParserState2
	{
		public uint Flags;

		public int Depth;

		public hnv Context;

		public ParserState2()
		{
			this.Flags = 0u;
			this.Depth = 0;
			this.Context = new hnv();
		}
	}
}
