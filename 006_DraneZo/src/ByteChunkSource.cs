/*
 * Exposes an array of byte chunks as an input state that is never pressed, released or repeating
 * and always counts as handled. The chunks can only be reached through GetPayload, and the name
 * and stream are both null.
 */
using System.IO;

class ByteChunkSource : IInputState
{
	internal ByteChunkSource(byte[][] regionInfo)
	{
		chunks = regionInfo;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsPressed()
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsReleased()
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsRepeat()
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsHandled()
	{
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public object GetPayload()
	{
		return chunks;
	}

	public string GetName()
	{
		return null;
	}

	public Stream OpenStream()
	{
		return null;
	}

	/// <summary>
	/// This holds the reference passed to the constructor, and GetPayload returns that same array.
	/// </summary>
	private byte[][] chunks;
}
