/*
 * Wraps a ResultCode in four shared instances and maps each code to a description text.
 */
using System;

internal sealed class ResultKind
{
	private ResultCode kind;

	/// <summary>
	/// These instances are shared and SetKind is public, so changing one changes it for every
	/// holder.
	/// </summary>
	public static ResultKind Success = new ResultKind(ResultCode.Success);

	public static ResultKind Partial = new ResultKind(ResultCode.Partial);

	public static ResultKind Failed = new ResultKind(ResultCode.Failed);

	public static ResultKind Cancelled = new ResultKind(ResultCode.Cancelled);

	private ResultKind(ResultCode code)
	{
		SetKind(code);
	}

	public ResultCode GetKind()
	{
		return kind;
	}

	public void SetKind(ResultCode value)
	{
		kind = value;
	}

	public string GetDescription()
	{
		// Partial and Failed read the same text id. Codes outside the four named ones throw
		// NotSupportedException.
		switch (GetKind())
		{
		case ResultCode.Success:
			return GetSuccessDescription();
		case ResultCode.Partial:
			return StringDecoder2.GetString(1580589536);
		case ResultCode.Failed:
			return StringDecoder2.GetString(1580589536);
		case ResultCode.Cancelled:
			return StringDecoder2.GetString(1580589457);
		default:
			throw new NotSupportedException(StringDecoder2.GetString(1580589125));
		}
	}

	private static string GetSuccessDescription()
	{
		return StringDecoder2.GetString(1580589162);
	}
}
