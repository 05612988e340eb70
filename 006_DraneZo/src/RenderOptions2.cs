/*
 * Mutable bag of rendering settings with explicit getters and setters. Clone returns an
 * independent copy.
 */
using System.Runtime.CompilerServices;
using System.Security;

internal sealed class RenderOptions2
{
	/// <summary>
	/// Nullable, so null can stand for no seed, but the constructor sets 0 rather than null.
	/// </summary>
	private int? seed;

	private int precision;

	private bool enableCache;

	private bool enableTrace;

	private bool verbose;

	private bool strict;

	private int retryCount;

	private int timeout;

	private int version = 1;

	/// <summary>
	/// Defaults are a seed of 0, a precision of 12, all four switches off, zero retries, a timeout
	/// of 0 and version 1.
	/// </summary>
	public RenderOptions2()
	{
		SetSeed(0);
		SetPrecision(12);
		SetEnableCache(false);
		SetEnableTrace(false);
		SetVerbose(false);
		SetStrict(false);
		SetRetryCount(0);
		SetTimeout(0);
		SetVersion(1);
	}

	public int? GetSeed()
	{
		return seed;
	}

	public void SetSeed(int? value)
	{
		seed = value;
	}

	public int GetPrecision()
	{
		return precision;
	}

	public void SetPrecision(int value)
	{
		precision = value;
	}

	public bool GetEnableCache()
	{
		return enableCache;
	}

	public void SetEnableCache(bool value)
	{
		enableCache = value;
	}

	public bool GetEnableTrace()
	{
		return enableTrace;
	}

	public void SetEnableTrace(bool value)
	{
		enableTrace = value;
	}

	public bool GetVerbose()
	{
		return verbose;
	}

	public void SetVerbose(bool value)
	{
		verbose = value;
	}

	public bool GetStrict()
	{
		return strict;
	}

	public void SetStrict(bool value)
	{
		strict = value;
	}

	public int GetRetryCount()
	{
		return retryCount;
	}

	public void SetRetryCount(int value)
	{
		retryCount = value;
	}

	public int GetTimeout()
	{
		return timeout;
	}

	public void SetTimeout(int value)
	{
		timeout = value;
	}

	public int GetVersion()
	{
		return version;
	}

	public void SetVersion(int value)
	{
		version = value;
	}

	/// <summary>
	/// MemberwiseClone is shallow, but every field is a value type or a nullable int, so setters
	/// called on the clone don't affect the original.
	/// </summary>
	public RenderOptions2 Clone()
	{
		return (RenderOptions2)MemberwiseClone();
	}
}
