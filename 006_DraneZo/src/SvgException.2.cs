using System;
using System.Runtime.InteropServices;

/// <summary>
/// Exception raised by SVG DOM operations, carrying an error code.
/// </summary>
[ComVisible(true)]
[Scriptable]
[DomName("SVGException")]
[Priority(PriorityLevel.High)]
internal sealed class SvgException : DOMException
{
	/// <summary>
	/// Set only through the constructor; the setter is private, so the code never changes after
	/// construction.
	/// </summary>
	private ushort codeValue;

	/// <summary>
	/// Initializes a new instance of the SvgException class.
	/// </summary>
	/// <param name="code">The error code to store.</param>
	public SvgException(ushort code) 
	{
		this.Code = code;
	}

	/// <summary>
	/// Gets the error code associated with this exception.
	/// </summary>
	[DomName("code")]
	public ushort Code 
	{
		get 
		{
			return this.codeValue;
		}
		private set 
		{
			this.codeValue = value;
		}
	}
}
