/*
 * Defines a record labeled InternalShape with code 16525, made empty or from bytes.
 */
namespace Aspose.Diagram
{
	internal sealed class BinaryRecord3 : LabeledRecord
	{
		public BinaryRecord3(byte[] e, int f) : base(e, f, "InternalShape", 16525)
		{
		}
		public BinaryRecord3() : base("InternalShape", 16525)
		{
		}
	}
}
