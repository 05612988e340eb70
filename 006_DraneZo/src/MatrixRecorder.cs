/*
 * Builds two jagged matrices from a flat stream of numbers fed to AddValue after Begin. The first
 * value sets the primary row count. The values after it fill rows in order, and a negative value
 * closes its row and is stored as its absolute value. When all primary rows are closed, the next
 * value sets the secondary row count, and the same rule applies there; later values are ignored.
 */
using System;

internal sealed class MatrixRecorder
{
	private bool active;

	private double[][] primary;

	private double[][] secondary;

	private int primaryRemaining;

	private int secondaryRemaining;

	private int column;

	public MatrixRecorder()
	{
		active = false;
	}

	public bool IsActive()
	{
		return active;
	}

	public double[][] GetSecondaryMatrix()
	{
		return secondary;
	}

	public double[][] GetPrimaryMatrix()
	{
		return primary;
	}

	/// <summary>
	/// Clearing both matrices makes the next AddValue start a new primary matrix.
	/// </summary>
	public void Begin()
	{
		active = true;
		primary = null;
		secondary = null;
	}

	public void End()
	{
		active = false;
	}

	public void AddValue(double value)
	{
		double num = value;
		if (primary == null)
		{
			primaryRemaining = (int)num;
			primary = new double[primaryRemaining][];
		}
		else if (primaryRemaining > 0)
		{
			// Row index counts up as rows close: the stream 2, 1, -3, 4, -5 yields [[1,3],[4,5]].
			Array.Resize(ref primary[primary.Length - primaryRemaining], column + 1);
			primary[primary.Length - primaryRemaining][column++] = Math.Abs(num);
			if (num < 0.0)
			{
				primaryRemaining--;
				column = 0;
			}
		}
		else
		{
			if (secondary == null)
			{
				secondaryRemaining = (int)num;
				secondary = new double[secondaryRemaining][];
				return;
			}
			if (secondaryRemaining <= 0)
			{
				return;
			}
			Array.Resize(ref secondary[secondary.Length - secondaryRemaining], column + 1);
			secondary[secondary.Length - secondaryRemaining][column++] = Math.Abs(num);
			if (num < 0.0)
			{
				secondaryRemaining--;
				column = 0;
			}
		}
	}
}
