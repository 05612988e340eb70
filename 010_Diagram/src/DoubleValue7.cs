/*
 * Holds one double. The value is converted with DiagramValueConverter.YardsToInches on
 * construction and back with InchesToYards when formatted, and it is serialized as a tag byte
 * followed by the double's bytes.
 */
using System;

/// <summary>
/// Summary description for DoubleValue7.
/// </summary>
internal sealed class DoubleValue7 : NumericRecord
{
	public DoubleValue7(byte[] data, int index):base(data, index)
	{
	}

	public DoubleValue7(double d):base(0d)
	{
		this.SetValue( DiagramValueConverter.YardsToInches( d, 4 ) );
	}

	#region method DoubleValue7.FormatText

	public override string FormatText( params string[] args )
	{
		double value = DiagramValueConverter.InchesToYards(
			this.GetValue(),
			4
			);

		return string.Format( "{0}{1}", DiagramValueConverter.FormatInvariantNumber( value ), "inch" );
	}

	#endregion

	#region method DoubleValue7.SerializeBytes

	public override byte[] SerializeBytes()
	{
		// GetLength() must cover the tag byte plus the bytes from CreateDoubleBytes, because
		// Array.Copy throws when the destination is too short.
		byte[] result = new byte[this.GetLength()];

		result[0] = 75;

		byte[] data = BinaryConverter.CreateDoubleBytes( this.GetValue() );

		Array.Copy( data, 0, result, 1, data.Length );

		return result;
	}

	#endregion

}//class DoubleValue7
