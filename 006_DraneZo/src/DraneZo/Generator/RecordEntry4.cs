/*
 * Base for readable records that carry a chunk tag and a reserved word. Create gets the concrete
 * record for a tag from ObjectFactory2.
 */
namespace DraneZo.Generator
{
	internal abstract class RecordEntry4
	{
		protected ChunkTag tagSignature;

		protected uint reserved;

		public abstract void Deserialize(BigEndianReader6 reader);

		protected abstract void ValidateKind();

		public static RecordEntry4 Create(ChunkTag tag)
		{
			ChunkTag kind = tag;
			RecordEntry4 result = ObjectFactory2.Create(kind);
			return result;
		}
	}
}
