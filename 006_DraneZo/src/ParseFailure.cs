/*
 * Exception carrying a fatal flag, the ChildElement3 it concerns and an int error code, read back
 * through getters. The base message is left at its default.
 */
using System;

internal sealed class ParseFailure : Exception
{
	private bool isFatal;

	private ChildElement3 source;

	private int errorCode;

	internal ParseFailure(bool isFatal, ChildElement3 source, int errorCode)
	{
		this.isFatal = isFatal;
		this.source = source;
		this.errorCode = errorCode;
	}

	internal bool IsFatal()
	{
		return isFatal;
	}

	internal ChildElement3 GetSource()
	{
		return source;
	}

	internal int GetErrorCode()
	{
		return errorCode;
	}
}
