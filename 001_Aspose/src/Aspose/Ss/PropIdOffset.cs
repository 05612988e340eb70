using System;
using System.IO;

namespace Aspose.Ss
{
	/// <summary>
	/// Represents the mapping of property ID to offset.
	/// </summary>
	internal class PropIdOffset
	{
		internal Int32 Id;
		internal Int32 Offset;

		internal PropIdOffset(int id, int offset)
		{
			this.Id = id;
			this.Offset = offset;
		}

		/// <summary>
		/// Reads the id and then the offset as 32-bit integers; Write emits them in the same order.
		/// </summary>
		internal PropIdOffset(BinaryReader reader)
		{
			this.Id = reader.ReadInt32();
			this.Offset = reader.ReadInt32();
		}

		internal void Write(BinaryWriter writer)
		{
			writer.Write(this.Id);
			writer.Write(this.Offset);
		}
	}
}
