/*
 * Fits least-squares models and computes related statistics over jagged double arrays.
 * RegressionReport and PolynomialReport build normal equations and solve them with
 * SolveLinearSystem. They derive standard errors from InvertMatrix applied to MultiplyMatrices of
 * a Transpose, and return a 5-row object table. The other members fit a single line, compute
 * Pearson correlations or a correlation matrix, and take determinants. SolveLinearSystem and
 * Determinant change the matrix they are given.
 */
using System;
using System.Collections;

internal sealed class RegressionSolver
{
	/// <summary>
	/// Returns a 5 by (columnCount+1) table. Row 0 holds the coefficients in reverse column order
	/// with the intercept last, and row 1 their standard errors. Row 2 holds r squared and the
	/// standard error of y. Row 3 holds the F statistic and the degrees of freedom, and row 4 the
	/// regression and residual sums of squares. knownX is indexed [point][column].
	/// </summary>
	internal static object[][] RegressionReport(double[] knownY, double[][] knownX)
	{
		int rowCount = knownY.Length;
		int columnCount = knownX[0].Length;
		object[][] result = new object[5][];
		for (int i = 0; i < 5; i++)
		{
			result[i] = new object[columnCount + 1];
		}
		double[] meansX = new double[columnCount];
		for (int i = 0; i < columnCount; i++)
		{
			double sum = 0.0;
			for (int j = 0; j < rowCount; j++)
			{
				sum += knownX[j][i];
			}
			meansX[i] = sum / (double)rowCount;
		}
		double meanY = 0.0;
		for (int i = 0; i < rowCount; i++)
		{
			meanY += knownY[i];
		}
		meanY /= (double)rowCount;
		// Centered sums make the normal equations yield slopes only; the intercept is recovered
		// afterwards from the means.
		double[][] crossProducts = new double[columnCount][];
		for (int i = 0; i < columnCount; i++)
		{
			crossProducts[i] = new double[columnCount];
			for (int k = 0; k < columnCount; k++)
			{
				double sum = 0.0;
				for (int l = 0; l < rowCount; l++)
				{
					sum += (knownX[l][i] - meansX[i]) * (knownX[l][k] - meansX[k]);
				}
				crossProducts[i][k] = sum;
			}
		}
		double[] crossY = new double[columnCount];
		for (int i = 0; i < columnCount; i++)
		{
			crossY[i] = 0.0;
			for (int m = 0; m < rowCount; m++)
			{
				crossY[i] += (knownX[m][i] - meansX[i]) * (knownY[m] - meanY);
			}
		}
		double[][] augmented = new double[columnCount][];
		for (int row = 0; row < columnCount; row++)
		{
			augmented[row] = new double[columnCount + 1];
			for (int col = 0; col < columnCount; col++)
			{
				augmented[row][col] = crossProducts[row][col];
			}
			augmented[row][columnCount] = crossY[row];
		}
		double[] coefficients = SolveLinearSystem(augmented);
		int zeroCount = 0;
		// Counts trailing zero coefficients, which SolveLinearSystem produces for columns with a
		// near-zero pivot; each one adds a degree of freedom below.
		for (int col = coefficients.Length - 1; col >= 0 && coefficients[col] == 0.0; col--)
		{
			zeroCount++;
		}
		double intercept = meanY;
		for (int row = 0; row < meansX.Length; row++)
		{
			intercept -= coefficients[row] * meansX[row];
		}
		for (int col = 0; col < columnCount; col++)
		{
			result[0][col] = coefficients[columnCount - col - 1];
		}
		result[0][columnCount] = intercept;
		// When every coefficient is zero, the statistics get fixed values and the method returns
		// early.
		if (zeroCount == coefficients.Length)
		{
			for (int col = 0; col < columnCount; col++)
			{
				result[1][col] = 0.0;
			}
			result[2][0] = 1.0;
			result[2][1] = 0.0;
			result[3][0] = FormulaValueKind.Number;
			result[3][1] = (double)(rowCount - columnCount);
			result[4][0] = 0.0;
			result[4][1] = 0.0;
			return result;
		}
		double[] predicted = new double[rowCount];
		for (int point = 0; point < rowCount; point++)
		{
			predicted[point] = 0.0;
			for (int col = 0; col < columnCount; col++)
			{
				// result[0] is stored reversed, so column col reads index columnCount - col - 1.
				double coefficient = (double)result[0][columnCount - col - 1];
				predicted[point] += coefficient * knownX[point][col];
			}
			predicted[point] += (double)result[0][columnCount];
		}
		double residualSum = 0.0;
		double regressionSum = 0.0;
		for (int i = 0; i < rowCount; i++)
		{
			residualSum += (knownY[i] - predicted[i]) * (knownY[i] - predicted[i]);
			regressionSum += (meanY - predicted[i]) * (meanY - predicted[i]);
		}
		// Example: 10 points, 2 columns and no zero coefficients give 10 - 2 - 1 + 0 = 7.
		double degreesOfFreedom = rowCount - columnCount - 1 + zeroCount;
		double variance = residualSum / degreesOfFreedom;
		double standardError = Math.Sqrt(variance);
		result[2][1] = standardError;
		// The design matrix gets a leading column of ones for the intercept, so the inverse of its
		// cross product is (columnCount+1) square.
		double[][] design = new double[knownX.Length][];
		for (int point = 0; point < knownX.Length; point++)
		{
			design[point] = new double[knownX[point].Length + 1];
			for (int col = 0; col < knownX[point].Length + 1; col++)
			{
				if (col == 0)
				{
					design[point][col] = 1.0;
				}
				else
				{
					design[point][col] = knownX[point][col - 1];
				}
			}
		}
		double[][] inverse = InvertMatrix(MultiplyMatrices(Transpose(design), design));
		// If inversion returned null, row 1 stays unfilled. Each diagonal entry times the variance
		// is a squared standard error. Row 0 of the inverse belongs to the intercept and lands in
		// the last slot, matching the reversed order of row 0.
		for (int row = 0; inverse != null && row < inverse.Length; row++)
		{
			for (int col = 0; col < inverse[row].Length; col++)
			{
				if (row == col)
				{
					double coefficientError = inverse[row][col] * variance;
					coefficientError = Math.Sqrt(coefficientError);
					result[1][inverse.Length - row - 1] = coefficientError;
				}
			}
		}
		double fStatistic = regressionSum / (double)(columnCount - zeroCount) / variance;
		result[3][0] = fStatistic;
		result[3][1] = degreesOfFreedom;
		result[4][0] = regressionSum;
		result[4][1] = residualSum;
		double rSquared = regressionSum / (regressionSum + residualSum);
		result[2][0] = rSquared;
		return result;
	}

	/// <summary>
	/// Builds the same table as RegressionReport for a fit through the origin. Sums are not
	/// centered, and the intercept is fixed at 0. The regression sum uses squared predictions
	/// rather than deviations from the mean, and the degrees of freedom are rowCount - columnCount.
	/// </summary>
	internal static object[][] PolynomialReport(double[] knownY, double[][] knownX)
	{
		int rowCount = knownY.Length;
		int columnCount = knownX[0].Length;
		object[][] result = new object[5][];
		for (int i = 0; i < 5; i++)
		{
			result[i] = new object[columnCount + 1];
		}
		// The mean of y is computed here but not used in the sums of squares.
		double meanY = 0.0;
		for (int i = 0; i < rowCount; i++)
		{
			meanY += knownY[i];
		}
		meanY /= (double)rowCount;
		double[][] crossProducts = new double[columnCount][];
		for (int i = 0; i < columnCount; i++)
		{
			crossProducts[i] = new double[columnCount];
			for (int k = 0; k < columnCount; k++)
			{
				double sum = 0.0;
				for (int l = 0; l < rowCount; l++)
				{
					sum += knownX[l][k] * knownX[l][i];
				}
				crossProducts[i][k] = sum;
			}
		}
		double[] crossY = new double[columnCount];
		for (int i = 0; i < columnCount; i++)
		{
			crossY[i] = 0.0;
			for (int m = 0; m < rowCount; m++)
			{
				crossY[i] += knownY[m] * knownX[m][i];
			}
		}
		double[][] augmented = new double[columnCount][];
		for (int row = 0; row < columnCount; row++)
		{
			augmented[row] = new double[columnCount + 1];
			for (int col = 0; col < columnCount; col++)
			{
				augmented[row][col] = crossProducts[row][col];
			}
			augmented[row][columnCount] = crossY[row];
		}
		double[] coefficients = SolveLinearSystem(augmented);
		for (int row = 0; row < columnCount; row++)
		{
			result[0][row] = coefficients[columnCount - row - 1];
		}
		result[0][columnCount] = 0.0;
		double[] predicted = new double[rowCount];
		for (int point = 0; point < rowCount; point++)
		{
			predicted[point] = 0.0;
			for (int col = 0; col < columnCount; col++)
			{
				double coefficient = (double)result[0][columnCount - col - 1];
				predicted[point] += coefficient * knownX[point][col];
			}
			predicted[point] += (double)result[0][columnCount];
		}
		double residualSum = 0.0;
		double regressionSum = 0.0;
		for (int i = 0; i < rowCount; i++)
		{
			residualSum += (knownY[i] - predicted[i]) * (knownY[i] - predicted[i]);
			regressionSum += predicted[i] * predicted[i];
		}
		double degreesOfFreedom = rowCount - columnCount;
		double variance = residualSum / degreesOfFreedom;
		double standardError = Math.Sqrt(variance);
		result[2][1] = standardError;
		// No column of ones here, since there is no intercept term.
		double[][] inverse = InvertMatrix(MultiplyMatrices(Transpose(knownX), knownX));
		for (int row = 0; inverse != null && row < inverse.Length; row++)
		{
			for (int col = 0; col < inverse[row].Length; col++)
			{
				if (row == col)
				{
					double coefficientError = inverse[row][col] * variance;
					coefficientError = Math.Sqrt(coefficientError);
					result[1][inverse.Length - row - 1] = coefficientError;
				}
			}
		}
		double fStatistic = regressionSum / (double)columnCount / variance;
		result[3][0] = fStatistic;
		result[3][1] = degreesOfFreedom;
		result[4][0] = regressionSum;
		result[4][1] = residualSum;
		double rSquared = regressionSum / (regressionSum + residualSum);
		result[2][0] = rSquared;
		return result;
	}

	/// <summary>
	/// Returns the slope, then the intercept. Without an intercept the slope is Σxy/Σxx: x =
	/// {1,2,3} and y = {2,4,6} give 28/14 = 2.
	/// </summary>
	public static double[] FitLine(double[] knownY, double[] knownX, bool withIntercept)
	{
		int i = 0;
		double[] result = new double[2];
		double sumXY = 0.0;
		double sumXX = 0.0;
		if (!withIntercept)
		{
			i = 0;
			while (i < knownY.Length)
			{
				sumXY += knownY[i] * knownX[i];
				sumXX += knownX[i] * knownX[i];
				i++;
			}
			result[0] = sumXY / sumXX;
			result[1] = 0.0;
			return result;
		}
		double meanX = 0.0;
		double sumY = 0.0;
		double sumX = 0.0;
		for (i = 0; i < knownX.Length; i++)
		{
			sumXX += knownX[i] * knownX[i];
			sumXY += knownX[i] * knownY[i];
			sumY += knownY[i];
			sumX += knownX[i];
		}
		double meanY = sumY / (double)knownY.Length;
		meanX = sumX / knownX.Length;
		// Example: x = {1,2,3} and y = {3,5,7} give (34 - 3*2*5)/(14 - 3*2*2) = 4/2 = 2, with
		// intercept 5 - 2*2 = 1.
		result[0] = (sumXY - (double)knownX.Length * meanX * meanY) / (sumXX - (double)knownX.Length * meanX * meanX);
		result[1] = meanY - result[0] * meanX;
		return result;
	}

	/// <summary>
	/// Solves an augmented n by (n+1) system by Gaussian elimination with partial pivoting,
	/// overwriting the input. Entries below 5e-14 are treated as zero. Unknowns whose pivot is that
	/// small are set to 0 rather than divided, which is how dependent columns come out as zero
	/// coefficients.
	/// </summary>
	private static double[] SolveLinearSystem(double[][] matrix)
	{
		if (matrix == null)
		{
			return null;
		}
		int row = 0;
		int pivotRow = 0;
		int candidate = 0;
		int col = 0;
		int rows = matrix.Length;
		int columns = matrix[0].Length;
		double[] solution = new double[rows];
		for (row = 0; row < rows; row++)
		{
			pivotRow = row;
			double pivot = matrix[row][row];
			for (candidate = row + 1; candidate < rows; candidate++)
			{
				if (Math.Abs(pivot) < Math.Abs(matrix[candidate][row]))
				{
					pivot = matrix[candidate][row];
					pivotRow = candidate;
				}
			}
			if (row != pivotRow)
			{
				for (col = 0; col < columns; col++)
				{
					double swap = matrix[row][col];
					matrix[row][col] = matrix[pivotRow][col];
					matrix[pivotRow][col] = swap;
				}
			}
			for (int target = row + 1; target < rows; target++)
			{
				// The pivot has the largest magnitude in its column, so a nonzero entry here
				// implies a nonzero pivot to divide by.
				if (matrix[target][row] != 0.0)
				{
					double factor = -(matrix[target][row] / pivot);
					for (int column = row; column < columns; column++)
					{
						matrix[target][column] += matrix[row][column] * factor;
						if (Math.Abs(matrix[target][column]) < 5.0E-14)
						{
							matrix[target][column] = 0.0;
						}
					}
				}
			}
		}
		for (row = rows - 1; row >= 0; row--)
		{
			if (row == rows - 1)
			{
				if (Math.Abs(matrix[row][row]) < 5.0E-14)
				{
					solution[row] = 0.0;
				}
				else
				{
					solution[row] = matrix[row][columns - 1] / matrix[row][row];
				}
			}
			else if (Math.Abs(matrix[row][row]) < 5.0E-14)
			{
				solution[row] = 0.0;
			}
			else
			{
				double sum = 0.0;
				// Sums only the unknowns already solved to the right of the diagonal; the last
				// column is the right-hand side.
				for (int k = row + 1; k < columns - 1; k++)
				{
					sum += matrix[row][k] * solution[k];
				}
				solution[row] = (matrix[row][columns - 1] - sum) / matrix[row][row];
			}
		}
		return solution;
	}

	/// <summary>
	/// Inverts a square matrix by Gauss-Jordan elimination on a copy augmented with the identity,
	/// so the input is left unchanged. Returns null when DoubleFormatter.IsZero reports a zero
	/// pivot.
	/// </summary>
	internal static double[][] InvertMatrix(double[][] matrix)
	{
		int row = 0;
		int col = 0;
		double[][] work = new double[matrix.Length][];
		for (row = 0; row < work.Length; row++)
		{
			work[row] = new double[matrix[0].Length + matrix[0].Length];
			for (col = 0; col < work[row].Length; col++)
			{
				if (col < matrix[0].Length)
				{
					work[row][col] = matrix[row][col];
				}
				else if (col == row + matrix[0].Length)
				{
					work[row][col] = 1.0;
				}
			}
		}
		int rows = work.Length;
		int columns = work[0].Length;
		int candidate = 0;
		// Forward pass: row counts from 1, and row - 1 is the pivot row being processed.
		for (row = 1; row <= work.Length; row++)
		{
			double maxValue = Math.Abs(work[row - 1][row - 1]);
			int pivotRow = row - 1;
			for (candidate = row - 1; candidate < rows; candidate++)
			{
				if (Math.Abs(work[candidate][row - 1]) > maxValue)
				{
					maxValue = Math.Abs(work[candidate][row - 1]);
					pivotRow = candidate;
				}
			}
			if (pivotRow != row - 1)
			{
				for (col = 0; col < columns; col++)
				{
					double swap = work[row - 1][col];
					work[row - 1][col] = work[pivotRow][col];
					work[pivotRow][col] = swap;
				}
			}
			for (int target = row; target < rows; target++)
			{
				if (DoubleFormatter.IsZero(work[row - 1][row - 1]))
				{
					return null;
				}
				double factor = work[target][row - 1] / work[row - 1][row - 1];
				for (int i = 0; i < columns; i++)
				{
					work[target][i] -= factor * work[row - 1][i];
				}
			}
		}
		// The backward pass clears the entries above each diagonal, starting from the last row.
		for (row = work.Length - 2; row >= 0; row--)
		{
			for (int target = row; target >= 0; target--)
			{
				if (DoubleFormatter.IsZero(work[row + 1][row + 1]))
				{
					return null;
				}
				double factor = work[target][row + 1] / work[row + 1][row + 1];
				if (Math.Abs(work[row + 1][row + 1]) < 5.0E-14)
				{
					factor = 0.0;
				}
				for (int k = 0; k < columns; k++)
				{
					work[target][k] -= factor * work[row + 1][k];
				}
			}
		}
		// Scales each row so its diagonal becomes 1; a row whose diagonal is below 5e-14 is zeroed
		// instead.
		for (candidate = 0; candidate < rows; candidate++)
		{
			double diagonal = work[candidate][candidate];
			if (Math.Abs(diagonal) < 5.0E-14)
			{
				for (int l = 0; l < columns; l++)
				{
					work[candidate][l] = 0.0;
				}
				continue;
			}
			for (int m = 0; m < columns; m++)
			{
				work[candidate][m] /= diagonal;
			}
		}
		double[][] inverse = new double[matrix.Length][];
		// The right half of the work matrix now holds the inverse.
		for (col = 0; col < rows; col++)
		{
			inverse[col] = new double[rows];
			for (int n = 0; n < rows; n++)
			{
				inverse[col][n] = work[col][n + rows];
			}
		}
		return inverse;
	}

	/// <summary>
	/// The result is matrix[0].Length by matrix.Length, so every row must be as long as the first;
	/// null gives null.
	/// </summary>
	internal static double[][] Transpose(double[][] matrix)
	{
		if (matrix == null)
		{
			return null;
		}
		int row = 0;
		int col = 0;
		int rows = matrix.Length;
		int columns = matrix[0].Length;
		double[][] result = new double[columns][];
		for (row = 0; row < columns; row++)
		{
			result[row] = new double[rows];
		}
		for (row = 0; row < columns; row++)
		{
			for (col = 0; col < rows; col++)
			{
				result[row][col] = matrix[col][row];
			}
		}
		return result;
	}

	internal static object[][] TransposeObjects(object[][] matrix)
	{
		if (matrix == null)
		{
			return null;
		}
		int row = 0;
		int col = 0;
		int rows = matrix.Length;
		int columns = matrix[0].Length;
		object[][] result = new object[columns][];
		for (row = 0; row < columns; row++)
		{
			result[row] = new object[rows];
		}
		for (row = 0; row < columns; row++)
		{
			for (col = 0; col < rows; col++)
			{
				result[row][col] = matrix[col][row];
			}
		}
		return result;
	}

	/// <summary>
	/// The column count of left must equal the row count of right; a null operand gives null.
	/// </summary>
	internal static double[][] MultiplyMatrices(double[][] left, double[][] right)
	{
		if (left == null || right == null)
		{
			return null;
		}
		int row = 0;
		int col = 0;
		int k = 0;
		int rows = left.Length;
		int inner = left[0].Length;
		int columns = right[0].Length;
		double[][] result = new double[rows][];
		for (row = 0; row < rows; row++)
		{
			result[row] = new double[columns];
		}
		for (row = 0; row < rows; row++)
		{
			for (col = 0; col < columns; col++)
			{
				result[row][col] = 0.0;
				for (k = 0; k < inner; k++)
				{
					result[row][col] += left[row][k] * right[k][col];
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Computes PearsonR between each pair of columns, with rows as points; the diagonal is set to
	/// 1 without computing.
	/// </summary>
	internal static double[][] CorrelationMatrix(double[][] data)
	{
		int row = 0;
		int col = 0;
		int columns = data[0].Length;
		double[][] result = new double[columns][];
		double[][] transposed = Transpose(data);
		for (row = 0; row < columns; row++)
		{
			result[row] = new double[columns];
			result[row][row] = 1.0;
			for (col = 0; col < columns; col++)
			{
				if (col != row)
				{
					result[row][col] = PearsonR(transposed[row], transposed[col]);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Population Pearson correlation of two lists whose items must be boxed doubles, since the
	/// unboxing casts throw for any other type. A series with zero variance yields
	/// FormulaValueKind.Div. Indices run over first.Count, so second needs at least that many
	/// items.
	/// </summary>
	internal static object ArrayListPearson(ArrayList first, ArrayList second)
	{
		double varianceFirst = 0.0;
		double varianceSecond = 0.0;
		double meanFirst = 0.0;
		double covariance = 0.0;
		double meanSecond = 0.0;
		for (int i = 0; i < first.Count; i++)
		{
			meanFirst += (double)first[i];
		}
		meanFirst /= (double)first.Count;
		for (int i = 0; i < second.Count; i++)
		{
			meanSecond += (double)second[i];
		}
		meanSecond /= (double)second.Count;
		covariance = 0.0;
		varianceFirst = 0.0;
		varianceSecond = 0.0;
		for (int j = 0; j < first.Count; j++)
		{
			covariance += ((double)first[j] - meanFirst) * ((double)second[j] - meanSecond);
			varianceFirst += ((double)first[j] - meanFirst) * ((double)first[j] - meanFirst);
			varianceSecond += ((double)second[j] - meanSecond) * ((double)second[j] - meanSecond);
		}
		if (varianceFirst == 0.0 || varianceSecond == 0.0)
		{
			return FormulaValueKind.Div;
		}
		covariance /= (double)first.Count;
		varianceFirst /= (double)first.Count;
		varianceSecond /= (double)first.Count;
		varianceFirst = Math.Sqrt(varianceFirst);
		varianceSecond = Math.Sqrt(varianceSecond);
		return covariance / varianceFirst / varianceSecond;
	}

	/// <summary>
	/// Same computation as ArrayListPearson over arrays, but with no zero-variance check, so a
	/// constant series gives 0/0, which is NaN.
	/// </summary>
	internal static double PearsonR(double[] first, double[] second)
	{
		double meanFirst = 0.0;
		double meanSecond = 0.0;
		double varianceFirst = 0.0;
		double varianceSecond = 0.0;
		double covariance = 0.0;
		for (int i = 0; i < first.Length; i++)
		{
			meanFirst += first[i];
		}
		meanFirst /= (double)first.Length;
		for (int i = 0; i < second.Length; i++)
		{
			meanSecond += second[i];
		}
		meanSecond /= (double)second.Length;
		covariance = 0.0;
		varianceFirst = 0.0;
		varianceSecond = 0.0;
		for (int j = 0; j < first.Length; j++)
		{
			covariance += (first[j] - meanFirst) * (second[j] - meanSecond);
			varianceFirst += (first[j] - meanFirst) * (first[j] - meanFirst);
			varianceSecond += (second[j] - meanSecond) * (second[j] - meanSecond);
		}
		covariance /= (double)first.Length;
		varianceFirst /= (double)first.Length;
		varianceSecond /= (double)first.Length;
		varianceFirst = Math.Sqrt(varianceFirst);
		varianceSecond = Math.Sqrt(varianceSecond);
		return covariance / varianceFirst / varianceSecond;
	}

	/// <summary>
	/// Uses the single-pass form (nΣxy - ΣxΣy)/sqrt((nΣx² - (Σx)²)(nΣy² - (Σy)²)). Example: x =
	/// {1,2,3} and y = {2,4,6} give 12/sqrt(6*24) = 1. A zero denominator yields
	/// FormulaValueKind.Div.
	/// </summary>
	internal static object PearsonRWithDivError(double[] first, double[] second)
	{
		int count = first.Length;
		double sumFirst = 0.0;
		double sumSecond = 0.0;
		double sumProducts = 0.0;
		double sumSquaresFirst = 0.0;
		double sumSquaresSecond = 0.0;
		for (int i = 0; i < count; i++)
		{
			sumFirst += first[i];
			sumSecond += second[i];
			sumProducts += first[i] * second[i];
			sumSquaresFirst += first[i] * first[i];
			sumSquaresSecond += second[i] * second[i];
		}
		double d = Math.Sqrt(((double)count * sumSquaresFirst - sumFirst * sumFirst) * ((double)count * sumSquaresSecond - sumSecond * sumSecond));
		if (d == 0.0)
		{
			return FormulaValueKind.Div;
		}
		return ((double)count * sumProducts - sumFirst * sumSecond) / d;
	}

	/// <summary>
	/// Reduces the matrix to upper triangular form in place and returns the product of its
	/// diagonal.
	/// </summary>
	internal static double Determinant(double[][] matrix)
	{
		int pivot = 0;
		int row = 0;
		int col = 0;
		int inner = 0;
		int diagonal = 0;
		int candidate = 0;
		double product = 1.0;
		int swapRow = -1;
		double factor = 0.0;
		int size = matrix[0].Length;
		for (pivot = 0; pivot < matrix[0].Length - 1; pivot++)
		{
			// A zero pivot is repaired by subtracting a later row with a nonzero entry in this
			// column, which leaves the determinant unchanged. If no such row exists, 0 is
			// returned. Example: [[0,1],[1,0]] becomes [[-1,1],[1,0]], then [[-1,1],[0,1]], giving
			// -1.
			if (matrix[pivot][pivot] == 0.0)
			{
				swapRow = -1;
				for (candidate = pivot + 1; candidate < size; candidate++)
				{
					if (matrix[candidate][pivot] != 0.0)
					{
						swapRow = candidate;
						break;
					}
				}
				if (swapRow == -1)
				{
					return 0.0;
				}
				for (col = pivot; col < matrix[0].Length; col++)
				{
					matrix[pivot][col] = matrix[pivot][col] - matrix[swapRow][col];
				}
			}
			for (row = pivot + 1; row < matrix.Length; row++)
			{
				factor = matrix[row][pivot] / matrix[pivot][pivot];
				matrix[row][pivot] = 0.0;
				for (inner = pivot + 1; inner < matrix[0].Length; inner++)
				{
					matrix[row][inner] = matrix[row][inner] - factor * matrix[pivot][inner];
				}
			}
		}
		for (diagonal = 0; diagonal < matrix.Length; diagonal++)
		{
			product *= matrix[diagonal][diagonal];
		}
		return product;
	}
}
