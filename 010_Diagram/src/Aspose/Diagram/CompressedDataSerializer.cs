/*
 * Stream filter that wraps the given stream in a WriteOnlyStreamWrapper and, for a string-table
 * writer, records one pair of string-table entries through mov.
 */
namespace Aspose.Diagram
{
	internal sealed class CompressedDataSerializer : StreamFilter
	{
		public CompressedDataSerializer() : base()
		{
		}

		internal override System.IO.Stream __ne0eced78a4495276dfa889b9(System.IO.Stream stream)
		{
			return new WriteOnlyStreamWrapper(stream);
		}

		internal override void __ne0eced78a4495276dfa889b9(StringTableWriter writer)
		{
			writer.mov(StringTable.GetString2(-231354581), StringTable.GetString2(-231355423));
		}
	}
}
