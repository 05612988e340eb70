/*
 * Householder QR factorization of a dense matrix. The constructor copies the input, transposing it
 * when asked, then overwrites the copy column by column. On and below the diagonal it keeps the
 * Householder vectors, above it the off-diagonal part of R, and the R diagonal goes to a separate
 * array. The getters rebuild the vectors, R, the thin Q and its transpose from this shared state
 * without changing it. ComputePivot instead hands the raw input to the nested PivotState.
 */
using System;

internal sealed partial class MatrixDecomposition
{
	private readonly int rows;

	private readonly int columns;

	/// <summary>
	/// rows×columns working copy; the caller's arrays are not written.
	/// </summary>
	private readonly double[][] qr;

	private readonly double[] diagonal;

	internal MatrixDecomposition(double[][] c, bool e)
	{
		if (e)
		{
			// With e set, c is read as columns×rows and transposed on copy; either way c needs at
			// least one row.
			columns = c.Length;
			rows = c[0].Length;
			qr = new double[rows][];
			for (int j = 0; j < rows; j = checked(j + 1))
			{
				double[] array = (qr[j] = new double[columns]);
				for (int i = 0; i < columns; i = checked(i + 1))
				{
					array[i] = c[i][j];
				}
			}
		}
		else
		{
			rows = c.Length;
			columns = c[0].Length;
			qr = new double[rows][];
			for (int i = 0; i < rows; i = checked(i + 1))
			{
				qr[i] = new double[columns];
				Array.Copy(c[i], 0, qr[i], 0, columns);
			}
		}
		diagonal = new double[columns];
		for (int k = 0; k < columns; k = checked(k + 1))
		{
			double norm = 0.0;
			// Column norm from row k down, accumulated with Hypot so that squaring large entries
			// does not overflow.
			for (int l = k; l < rows; l = checked(l + 1))
			{
				norm = Hypot(norm, qr[l][k]);
			}
			if (norm != 0.0)
			{
				// Giving the norm the sign of the diagonal entry makes the later +1.0 add
				// like-signed values, which avoids cancellation.
				if (qr[k][k] < 0.0)
				{
					norm = 0.0 - norm;
				}
				for (int m = k; m < rows; m = checked(m + 1))
				{
					qr[m][k] /= norm;
				}
				qr[k][k] += 1.0;
				checked
				{
					// Applies this reflector to every column to the right, using the vector now
					// stored in column k.
					for (int n = k + 1; n < columns; n++)
					{
						double sum = 0.0;
						for (int row = k; row < rows; row++)
						{
							sum += qr[row][k] * qr[row][n];
						}
						sum = 0.0 - sum / qr[k][k];
						for (int row = k; row < rows; row++)
						{
							qr[row][n] += sum * qr[row][k];
						}
					}
				}
			}
			// A column that is all zero from row k down skips the reflection and gets a zero
			// diagonal.
			diagonal[k] = 0.0 - norm;
		}
	}

	internal static int[] ComputePivot(double[][] c, bool e)
	{
		PivotState pivotState = new PivotState(c, e);
		return pivotState.blve();
	}

	public double[] GetDiagonal()
	{
		return diagonal;
	}

	/// <summary>
	/// Returns the Householder vectors: qr on and below the diagonal, zeros above.
	/// </summary>
	public double[][] GetLowerTriangle()
	{
		double[][] array = new double[rows][];
		for (int i = 0; i < rows; i = checked(i + 1))
		{
			array[i] = new double[columns];
			for (int j = 0; j < columns; j = checked(j + 1))
			{
				if (i >= j)
				{
					array[i][j] = qr[i][j];
				}
				else
				{
					array[i][j] = 0.0;
				}
			}
		}
		return array;
	}

	public double[][] GetUpperTriangle()
	{
		// Needs rows ≥ columns, since qr is read at row i for every i below columns.
		double[][] array = new double[columns][];
		for (int i = 0; i < columns; i = checked(i + 1))
		{
			array[i] = new double[columns];
			for (int j = 0; j < columns; j = checked(j + 1))
			{
				if (i < j)
				{
					array[i][j] = qr[i][j];
				}
				else if (i == j)
				{
					array[i][j] = diagonal[i];
				}
				else
				{
					array[i][j] = 0.0;
				}
			}
		}
		return array;
	}

	public double[][] GetThinQ()
	{
		checked
		{
			double[][] array = new double[rows][];
			for (int i = 0; i < rows; i++)
			{
				array[i] = new double[columns];
			}
			// Starts from identity columns and applies the reflectors from the last to the first;
			// a zero diagonal entry in qr means that column's reflection is skipped.
			for (int col = columns - 1; col >= 0; col--)
			{
				for (int j = 0; j < rows; j++)
				{
					array[j][col] = 0.0;
				}
				array[col][col] = 1.0;
				double pivot = qr[col][col];
				for (int k = col; k < columns; k++)
				{
					if (pivot != 0.0)
					{
						double sum = 0.0;
						for (int l = col; l < rows; l++)
						{
							sum += qr[l][col] * array[l][k];
						}
						sum = 0.0 - sum / pivot;
						for (int m = col; m < rows; m++)
						{
							array[m][k] += sum * qr[m][col];
						}
					}
				}
			}
			return array;
		}
	}

	public double[][] GetTransposedQ()
	{
		checked
		{
			double[][] array = new double[columns][];
			for (int i = 0; i < columns; i++)
			{
				array[i] = new double[rows];
			}
			// Same reflector sequence as GetThinQ, but each Q column is built in a row of the
			// result, giving the columns×rows transpose.
			for (int col = columns - 1; col >= 0; col--)
			{
				double[] array2 = array[col];
				ArrayUtil.FillDoubles(array2, 0, rows, 0.0);
				array2[col] = 1.0;
				double pivot = qr[col][col];
				for (int j = col; j < columns; j++)
				{
					if (pivot != 0.0)
					{
						double sum = 0.0;
						for (int k = col; k < rows; k++)
						{
							sum += qr[k][col] * array[j][k];
						}
						sum = 0.0 - sum / pivot;
						for (int l = col; l < rows; l++)
						{
							array[j][l] += sum * qr[l][col];
						}
					}
				}
			}
			return array;
		}
	}

	private static double Hypot(double c, double e)
	{
		double result;
		// Divides by the larger magnitude before squaring: Hypot(3, 4) computes 4·√(1+0.75²) = 5.
		if (Math.Abs(c) > Math.Abs(e))
		{
			result = e / c;
			result = Math.Abs(c) * Math.Sqrt(1.0 + result * result);
		}
		else if (e != 0.0)
		{
			result = c / e;
			result = Math.Abs(e) * Math.Sqrt(1.0 + result * result);
		}
		else
		{
			result = 0.0;
		}
		// When both arguments are zero the result is 0 and no division is done.
		return result;
	}

	private sealed partial class PivotState
	{
		private readonly double[][] source;

		private readonly double[][] selected;

		private readonly int[] pivots;

		private readonly int[] order;

		private readonly double[] norms;

		private readonly int startIndex;

		internal PivotState(double[][] c, bool e)
		{
			source = c;
			// One slot per entry of c[0]; with e set, the first row of c is taken as already
			// selected and work starts at index 1.
			selected = new double[c[0].Length][];
			if (e)
			{
				selected[0] = c[0];
				startIndex = 1;
			}
			else
			{
				startIndex = 0;
			}
			pivots = new int[selected.Length];
			order = new int[pivots.Length];
			norms = new double[pivots.Length];
		}
	}
}
