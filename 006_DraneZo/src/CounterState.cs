using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Represents state of the Graphic engine.
/// </summary>
internal sealed class CounterState
{
	private int firstCount;

	private int secondCount;

	private int thirdCount;

	private int fourthCount;

	private int fifthCount;

	private int sixthCount;

	/// <summary>
	/// Set default parameters for rendering
	/// </summary>
	internal void Reset()
	{
		// Set image rendering parameters
		firstCount = 0;

		// Set font hinting
		secondCount = 0;

		// Set smooting mode
		thirdCount = 0;

		// Set text rendering hint
		fourthCount = 0;

		// Set composition quality
		fifthCount = 0;

		// Set interpolation mode
		sixthCount = 0;
	}

	/// <summary>
	/// Gets current image rendering parameters for PDF parts which are represent as Image
	/// </summary>
	internal int FirstCount()
	{
		return firstCount;
	}

	/// <summary>
	/// Sets image rendering parameters for PDF parts which are represent as Image
	/// </summary>
	internal void FirstCount(int value)
	{
		firstCount = value;
	}

	/// <summary>
	/// Gets current font hinting
	/// </summary>
	internal int SecondCount()
	{
		return secondCount;
	}

	/// <summary>
	/// Sets font hinting
	/// </summary>
	internal void SecondCount(int value)
	{
		secondCount = value;
	}

	/// <summary>
	/// Gets current smooting mode
	/// </summary>
	internal int ThirdCount()
	{
		return thirdCount;
	}

	/// <summary>
	/// Sets smooting mode
	/// </summary>
	internal void ThirdCount(int value)
	{
		thirdCount = value;
	}

	/// <summary>
	/// Gets current string rendering parameters
	/// </summary>
	internal int FourthCount()
	{
		return fourthCount;
	}

	/// <summary>
	/// Sets string rendering parameters
	/// </summary>
	internal void FourthCount(int value)
	{
		fourthCount = value;
	}

	/// <summary>
	/// Gets composition quality
	/// </summary>
	internal int FifthCount()
	{
		return fifthCount;
	}

	/// <summary>
	/// Sets composition quality
	/// </summary>
	internal void FifthCount(int value)
	{
		fifthCount = value;
	}

	/// <summary>
	/// Gets interpolation quality
	/// </summary>
	internal int SixthCount()
	{
		return sixthCount;
	}

	/// <summary>
	/// Sets interpolation quality
	/// </summary>
	internal void SixthCount(int value)
	{
		sixthCount = value;
	}

	/// <summary>
	/// Creates clone of the context
	/// </summary>
	/// <returns>State clone</returns>
	internal CounterState Copy()
	{
		// Copies field by field; a new field must be added both here and in Reset or copies will
		// drop it.
		CounterState result = new CounterState();

		// Set image rendering parameters
		result.FirstCount(firstCount);

		// Set font hinting
		result.SecondCount(secondCount);

		// Set smooting mode
		result.ThirdCount(thirdCount);

		// Set text rendering hint
		result.FourthCount(fourthCount);

		// Set composition quality
		result.FifthCount(fifthCount);

		// Set interpolation mode
		result.SixthCount(sixthCount);

		return result;
	}
}
