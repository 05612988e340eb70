/*
 * Mutable set of rendering parameters: six integer tables that start from FontDefaults arrays,
 * numeric settings with fixed starting values, and an optional CffFont2 source. The source is set
 * by the internal constructor or by AttachSource. Accessors read or replace fields directly and do
 * no validation. Table setters keep the caller's array, while SetPrimaryTableFromList copies a
 * list into a new array. No accessor here reads the source.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class RenderingOptions
{
	private bool enabled;

	private int maxCount;

	private int baseLevel;

	private int retryCount;

	private int padding;

	private int[] primaryTable = FontDefaults.EmptyOffsets;

	private int[] secondaryTable = FontDefaults.EmptyLengths;

	private int[] tertiaryTable = FontDefaults.EmptyCodes;

	private int[] quaternaryTable = FontDefaults.EmptyWidths;

	private int[] quinaryTable = FontDefaults.EmptyFlags;

	private int[] senaryTable = FontDefaults.EmptyRanges;

	private double scaleFactor = 0.039625;

	private int depthLimit = 7;

	private int stepSize = 1;

	private int startIndex = -1;

	private int endIndex = -1;

	private double tolerance = 0.06;

	private long seedValue = long.MinValue;

	private CffFont2 source;

	public int[] GetPrimaryTable()
	{
		return primaryTable;
	}

	public void SetPrimaryTable(int[] value)
	{
		// Stores the array itself, so later writes by the caller show through GetPrimaryTable.
		primaryTable = value;
	}

	internal void SetPrimaryTableFromList(List<int> value)
	{
		// Copies the list, so later list changes do not reach the table; an empty list gives an
		// empty array, and a null list throws NullReferenceException.
		primaryTable = value.ToArray();
	}

	public int[] GetSecondaryTable()
	{
		return secondaryTable;
	}

	public void SetSecondaryTable(int[] value)
	{
		secondaryTable = value;
	}

	public int[] GetTertiaryTable()
	{
		return tertiaryTable;
	}

	public void SetTertiaryTable(int[] value)
	{
		tertiaryTable = value;
	}

	public int[] GetQuaternaryTable()
	{
		return quaternaryTable;
	}

	public void SetQuaternaryTable(int[] value)
	{
		quaternaryTable = value;
	}

	public int[] GetQuinaryTable()
	{
		return quinaryTable;
	}

	public void SetQuinaryTable(int[] value)
	{
		quinaryTable = value;
	}

	public int[] GetSenaryTable()
	{
		return senaryTable;
	}

	public void SetSenaryTable(int[] value)
	{
		senaryTable = value;
	}

	public double GetScaleFactor()
	{
		return scaleFactor;
	}

	public void SetScaleFactor(double value)
	{
		scaleFactor = value;
	}

	public int GetDepthLimit()
	{
		return depthLimit;
	}

	public void SetDepthLimit(int value)
	{
		depthLimit = value;
	}

	public int GetStepSize()
	{
		return stepSize;
	}

	public void SetStepSize(int value)
	{
		stepSize = value;
	}

	public int GetStartIndex()
	{
		return startIndex;
	}

	public void SetStartIndex(int value)
	{
		startIndex = value;
	}

	public int GetEndIndex()
	{
		return endIndex;
	}

	public void SetEndIndex(int value)
	{
		endIndex = value;
	}

	public bool GetEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	public int GetMaxCount()
	{
		return maxCount;
	}

	public void SetMaxCount(int value)
	{
		maxCount = value;
	}

	public double GetTolerance()
	{
		return tolerance;
	}

	public void SetTolerance(double value)
	{
		tolerance = value;
	}

	public int GetBaseLevel()
	{
		return baseLevel;
	}

	public void SetBaseLevel(int value)
	{
		baseLevel = value;
	}

	public long GetSeedValue()
	{
		return seedValue;
	}

	public void SetSeedValue(long value)
	{
		seedValue = value;
	}

	public int GetRetryCount()
	{
		return retryCount;
	}

	public void SetRetryCount(int value)
	{
		retryCount = value;
	}

	public int GetPadding()
	{
		return padding;
	}

	public void SetPadding(int value)
	{
		padding = value;
	}

	internal RenderingOptions(CffFont2 fontDataStream)
	{
		source = fontDataStream;
	}

	/// <summary>
	/// Leaves source null until AttachSource is called.
	/// </summary>
	public RenderingOptions()
	{
	}

	internal void AttachSource(CffFont2 value)
	{
		// Replaces any source given to the constructor.
		source = value;
	}
}
