/*
 * A record with three fields that reads itself from a token stream, writes them as numbered fields
 * 1 to 3, and caches its encoded size.
 */
namespace Aspose.Cells
{
	internal sealed class ProtoRecord2
	{
		internal int Priority;

		internal string Label;

		internal long Value;

		internal int ComputedSize;

		/// <summary>
		/// -1 means the size is not yet computed. Nothing in this class resets it, so the cached
		/// size stays the one computed from the field values at the first call.
		/// </summary>
		private int cachedSize = -1;

		public ProtoRecord2()
		{
		}

		/// <summary>
		/// Reads until a token of kind 0. Kinds 1, 2 and 3 fill Value, Label and Priority, and any
		/// other kind is skipped by its payload.
		/// </summary>
		internal ProtoRecord2 MergeFrom(RecordReader4 reader)
		{
			reader.BeginRead();
			while (true)
			{
				ParseToken token = reader.ReadToken();
				switch (token.Kind)
				{
				case 0:
					return this;
				case 1:
					Value = reader.ReadInt64();
					continue;
				case 2:
					Label = reader.ReadString();
					continue;
				case 3:
					Priority = reader.ReadInt32();
					continue;
				}
				reader.Skip(token.Payload);
			}
		}

		internal void WriteTo(BlockVisitor visitor)
		{
			// The result is discarded here, but the call fills cachedSize and ComputedSize before
			// the fields are written.
			ComputeSerializedSize();
			NumberCodec codec = NumberCodec.Wrap(visitor.GetWriter());
			codec.WriteField(1, StringTable.Get(-301320055L), Value);
			codec.WriteField(2, StringTable.Get(-301425531L), Label);
			codec.WriteField(3, StringTable.Get(-301320055L), Priority);
		}

		internal int GetSerializedSize()
		{
			int size = cachedSize;
			if (size != -1)
			{
				return size;
			}
			return ComputeSerializedSize();
		}

		internal int ComputeSerializedSize()
		{
			ComputedSize = cachedSize;
			if (ComputedSize != -1)
			{
				return ComputedSize;
			}
			ComputedSize = 0;
			ComputedSize += NumberCodec.ComputeSize(3, Priority);
			ComputedSize += NumberCodec.ComputeSize(2, Label);
			ComputedSize += NumberCodec.ComputeSize(1, Value);
			cachedSize = ComputedSize;
			return ComputedSize;
		}
	}
}
