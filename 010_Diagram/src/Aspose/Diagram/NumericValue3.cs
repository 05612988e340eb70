/*
 * A numeric record that stores its value in inches and converts to and from scale factor A with
 * the argument 4.
 */
using System;
namespace Aspose.Diagram
{
	internal sealed class NumericValue3 : NumericRecord
	{
		public NumericValue3(byte[] data, int offset) : base(data, offset)
		{
		}

		public NumericValue3(double value) : base(0.0)
		{
			this.SetValue(DiagramValueConverter.ScaleFactorAToInches(value, 4));
		}

		public override string FormatText(params string[] args)
		{
			double d = DiagramValueConverter.InchesToScaleFactorA(this.GetValue(), 4);
			return string.Format(StringTable.GetString2(-231418400), DiagramValueConverter.FormatInvariantNumber(d), StringTable.GetString2(-231422198));
		}

		public override byte[] SerializeBytes()
		{
			// The buffer is GetLength() bytes long. Byte 0 is 54, and the bytes of the stored
			// value are copied in starting at offset 1.
			byte[] array = new byte[this.GetLength()];
			array[0] = 54;
			byte[] array2 = BinaryConverter.CreateDoubleBytes(this.GetValue());
			Array.Copy(array2, 0, array, 1, array2.Length);
			return array;
		}
	}
}
