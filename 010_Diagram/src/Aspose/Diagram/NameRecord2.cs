/*
 * Record that reads a Unicode string 5 bytes past the given offset and returns it as its text.
 */
using Aspose.Diagram;

namespace Aspose.Diagram
{
    internal sealed class NameRecord2 : RecordBase
	{
		private string str="";

		public NameRecord2(byte[] p1,int p2)
		{
			str = BinaryConverter.ReadUnicodeStringFrom(p1,p2+5);
			// A 5-byte prefix, 2 bytes per character and a 2-byte terminator; e.g. 3 characters
			// give 13.
			this.SetLength(5+str.Length*2+2);
        }


        public override bool IsEmpty()
        {
            return true;
        }

        public override string FormatText(params string[] opt)
		{
			return str;
		}
        
	}
}
