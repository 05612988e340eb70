using System;


internal sealed class DoubleValueRecord2 : NumericRecord
{
	/// <summary>
	/// Raw data constructor
	/// </summary>
	/// <param name="data"></param>
	/// <param name="offset"> </param>
	public DoubleValueRecord2(byte[] data, int offset) : base(data, offset)
	{
	}

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="Interval"> </param>
	public DoubleValueRecord2(double Interval) : base(0.00)
	{
		// Stores the interval converted to inches with a scale of 4; FormatText reverses the same
		// conversion.
		SetValue(DiagramValueConverter.ScaleFactorCToInches(Interval, 4));
	}

	/// <summary>
	/// Formats the property dump
	/// </summary>
	/// <param name="options"> </param>
	/// <returns></returns>
	public override String FormatText(params String[] options)
	{
		double interval = DiagramValueConverter.InchesToScaleFactorC(GetValue(), 4);

		// Prints the value in invariant form followed by CRLF, so dumps do not depend on the
		// current culture.
		return System.String.Format("GANTTSTART: {0} days{1}"
			, DiagramValueConverter.FormatInvariantNumber(interval), "\r\n");
	}

	/// <summary>
	/// Returns the record bytes
	/// </summary>
	/// <returns></returns>
	public override byte[] SerializeBytes()
	{
		byte[] retVal = new byte[GetLength()];
		// Byte 0 is the record tag and bytes 1 onward hold the eight-byte double.
		retVal[0] = 0x4C;

		byte[] intervalbytes = BinaryConverter.CreateDoubleBytes(GetValue());

		System.Array.Copy(intervalbytes, 0, retVal, 1, intervalbytes.Length);

		return retVal;
	}
}
