/*
 * Base for records that render text through a format string supplied by subclasses. Slot 0 is
 * filled with an entry of the drawing's string table and slot 1 with text the resolver looks up
 * from two one-byte indices. The constructor decodes both indices and the string position from the
 * record bytes, and the args passed to FormatText are not used.
 */
namespace Aspose.Diagram
{
    using System;
    using System.Collections.Specialized;

    internal abstract class StringTableFormatter : RecordBase
    {
        private ShapeTextResolver resolver;
        private StringCollection strings;
        private int index1;
        private int index2;
        private int stringIndex;

        protected abstract string GetFormatString();

        /// <summary>
        /// Layout read from the record: a 16-bit string index at offset+1, then the two byte
        /// indices at offset+3 and offset+4.
        /// </summary>
        public StringTableFormatter(byte[] data, int offset, ShapeTextResolver resolver) : base(6)
        {
            this.resolver = resolver;
            this.strings = resolver.GetDrawing().GetStringTable().GetEntries();
            this.index1 = data[offset + 3];
            this.index2 = data[offset + 4];
            this.stringIndex = BinaryConverter.ReadInt16(data, offset + 1);
        }

        public override string FormatText(params string[] args)
        {
            string str = this.GetStringEntry();
            string str1 = this.resolver.LookupText(this.index1, this.index2);
            return string.Format(this.GetFormatString(), str, str1);
        }

        protected ShapeTextResolver Document()
        {
            return this.resolver;
        }

        protected int Index1()
        {
            return this.index1;
        }

        protected int Index2()
        {
            return this.index2;
        }

        protected int StringIndex()
        {
            return this.stringIndex;
        }

        /// <summary>
        /// An index at or past the table's end yields an empty string, e.g. index 7 in a five-entry
        /// table.
        /// </summary>
        private string GetStringEntry()
        {
            string str = string.Empty;
            if (this.stringIndex < this.strings.Count)
            {
                str = this.strings[this.stringIndex];
            }
            return str;
        }
    }
}
