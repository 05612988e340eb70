/*
 * A LabeledRecord fixed to one StringTable label and code 16526, built either from a byte array at
 * an offset or empty.
 */
namespace Aspose.Diagram
{
    internal sealed class MissingPartException : LabeledRecord
    {
        public MissingPartException ( byte[] data , int offset) : base (data , offset , StringTable.GetString2 (-231434165) , 16526)
        {
        }

        public MissingPartException () : base (StringTable.GetString2 (-231434165) , 16526)
        {
        }
    }
}
