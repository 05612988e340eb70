/// <summary>
/// Represents calculator of checksums over byte data
/// </summary>
internal interface IChecksumCalculator
{
	#region Methods
	/// <summary>
	/// Overload that takes an explicit length; the other takes only the array.
	/// </summary>
	int ComputeChecksum(byte[] data, int length);
	int ComputeChecksum(byte[] data);
	#endregion
}
