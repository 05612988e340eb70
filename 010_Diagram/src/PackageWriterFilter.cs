/*
 * A StreamFilter that wraps an output stream in a RunLengthStream. It writes one fixed pair of
 * string-table entries through a StringTableWriter.
 */
using System.IO;
internal sealed class PackageWriterFilter : StreamFilter {

    public PackageWriterFilter() : base() {
    }

    internal override Stream __ne0eced78a4495276dfa889b9(Stream stream) {
        return new RunLengthStream(stream);
    }

    internal override void __ne0eced78a4495276dfa889b9(StringTableWriter writer) {
        writer.mov(StringTable.GetString2(-231354581), StringTable.GetString2(-231355499));
    }
}
