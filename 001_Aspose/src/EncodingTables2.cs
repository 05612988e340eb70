internal sealed partial class EncodingTables2 : KeyParameterBase
{
	/// <summary>
	/// Stores the eight tables and the mode as given. The arrays are kept by reference, so later
	/// changes to a caller's array show through these fields.
	/// </summary>
	internal EncodingTables2(AlgorithmId2 algorithm, byte[] first, byte[] second, byte[] third, byte[] fourth, byte[] fifth, byte[] sixth, byte[] seventh, byte[] eighth, EncodingTables2.Mode mode) : base(true, algorithm)
	{
		this.FirstTable = first;
		this.SecondTable = second;
		this.ThirdTable = third;
		this.FourthTable = fourth;
		this.FifthTable = fifth;
		this.SixthTable = sixth;
		this.SeventhTable = seventh;
		this.EighthTable = eighth;
		this.mode = mode;
	}

	/// <summary>
	/// The readonly modifier fixes only the array references, so the bytes inside each table can
	/// still be changed.
	/// </summary>
	internal readonly byte[] FirstTable;

	internal readonly byte[] SecondTable;

	internal readonly byte[] ThirdTable;

	internal readonly byte[] FourthTable;

	internal readonly byte[] FifthTable;

	internal readonly byte[] SixthTable;

	internal readonly byte[] SeventhTable;

	internal readonly byte[] EighthTable;

	private readonly EncodingTables2.Mode mode;

	public static readonly EncodingTables2.Mode DefaultMode;
}
