/*
 * Factors a matrix in place as Q·R with Householder reflections. After the constructor, the QR
 * array holds each Householder vector on and below the diagonal and R above it, while Rdiag holds
 * R's diagonal. GetR, GetQ, GetTransposeQ and GetH rebuild the factors from that storage. Linest
 * uses R and Qᵀ to solve least squares. GetLinestVariable searches subsets of variable rows and
 * returns the row numbers of the best-conditioned subset.
 */
using System;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// QR decomposition by Householder reflections.
	/// </summary>
	internal class QRDecomposition
	{
		/// <summary>
		/// m is the number of rows and n the number of columns of the matrix being factored, after
		/// any transpose.
		/// </summary>
		private readonly int m;
        private readonly int n;
        /// <summary>
        /// Jagged m×n storage that is overwritten during the constructor; the getters depend on its
        /// final layout.
        /// </summary>
        private readonly double[][] QR;
        private readonly double[] Rdiag;

		internal static int[] GetLinestVariable(double[][] x, bool constsHead)
		{
			QRDecompositionLinestSelector select = new QRDecompositionLinestSelector(x, constsHead);
			return select.SelectData();
		}

		/// <summary>
		/// Constractor.
		/// </summary>
		/// <param name="X">matrix</param>
		/// <param name="transpose">if true, transpose X.</param>
		internal QRDecomposition(double[][] X, bool transpose)
		{
			// With transpose, each X[j] is taken as column j, so m is the length of X[0] and n is
			// the number of arrays in X.
			if (transpose)
		    {
			    this.n = X.Length;
			    this.m = X[0].Length;
			    this.QR = new double[this.m][];
				for (int i = 0; i < m; i++) 
				{
					double[] v = new double[n];
					this.QR[i] = v;
					for (int j = 0; j < n; j++) 
					{
						v[j] = X[j][i];
					}
				}
		    }
		    else
		    {
			    this.m = X.Length;
			    this.n = X[0].Length;
			    this.QR = new double[this.m][];
			    for (int i = 0; i < m; i++)
			    {
				    this.QR[i] = new double[this.n];
				    Array.Copy(X[i], 0, QR[i], 0, this.n);
			    }
		    }
		    Rdiag = new double[n];

			// Main loop.
			for (int i = 0; i < n; i++)
			{
				double nrm = 0;
				// Compute 2-norm of i-th column without under/overflow.
				for (int j = i; j < m; j++)
				{
					// Hypot accumulates the column norm without squaring large or tiny entries
					// directly.
					nrm = Hypot(nrm, (double)QR[j][i]);
				}

				if (nrm != 0)
				{
					// Form i-th Householder vector.
					if (QR[i][i] < 0)
					{
						// Giving the norm the sign of the diagonal entry avoids cancellation when
						// 1 is added below.
						nrm = -nrm;
					}
					for (int k = i; k < m; k++)
					{
						QR[k][i] /= nrm;
					}
					QR[i][i] = QR[i][i] + 1.0;

					// Apply transformation to remaining columns.
					for (int j = i + 1; j < n; j++)
					{
						double s = 0;
						for (int k = i; k < m; k++)
						{
							s += QR[k][i] * QR[k][j];
						}
						// Dividing by QR[i][i], which is 1 plus the scaled entry, applies the
						// reflection I − v·vᵀ/v₀ to column j.
						s = -s / QR[i][i];
						for (int k = i; k < m; k++)
						{
							QR[k][j] += s * QR[k][i];
						}
					}
				}
				// R's diagonal is −nrm, so it is 0 for a zero column and its sign is opposite to
				// the original diagonal entry.
				Rdiag[i] = -nrm;
			}
		}
		/// <summary>
		/// Get rDiag
		/// </summary>
		public double[] RDiag
		{
			// Returns the internal array itself, so a caller that modifies or sorts it changes
			// this object's state.
			get
			{
				return Rdiag;
			}
		}
		/// <summary>
		/// Return the Householder vectors.
		/// </summary>
		/// <returns></returns>
		public double[][] GetH()
		{
			double[][] h = new double[m][];
			for (int i = 0; i<m ;i++)
			{
				h[i] = new double[n];
				for (int j = 0; j<n ;j++)
				{
					if (i >= j)
					{
						h[i][j] = QR[i][j];
					}
					else
					{
						h[i][j] = 0.0;
					}
				}
			}
			return h;
		}
		/// <summary>
		/// Return the upper triangular factor.
		/// </summary>
		/// <returns></returns>
		public double[][] GetR()
		{
			// R is n×n, with above-diagonal entries from QR, Rdiag on the diagonal and zeros
			// below.
			double[][] x = new double[n][];

			for (int i=0;i<n;i++)
			{
				x[i] = new double[n];
				for (int j = 0; j < n; j++)
				{
					if (i < j)
					{
						x[i][j] = QR[i][j];
					}
					else if (i == j)
					{
						x[i][j] = Rdiag[i];
					}
					else
					{
						x[i][j] = 0.0;
					}
				}
			}
			return x;
		}
		/// <summary>
		/// Return the othogonal factor.
		/// </summary>
		/// <returns></returns>
		public double[][] GetQ()
		{
			double[][]x=new double[m][];
			for (int i=0;i<m;i++)
			{
				x[i] = new double[n];
			}
			// Builds the m×n thin Q by applying the reflections in reverse order to the identity
			// columns. A reflection with a zero vector head is skipped.
			for (int k = n - 1; k >=0; k--)
			{
				for (int i = 0; i<m; i++)
				{
					x[i][k] = 0.0;
				}
				x[k][k] = 1.0;
				double rkk = QR[k][k];
				for (int j = k; j < n; j++)
				{
					if (rkk != 0)
					{
						double s = 0.0;
						for (int i = k; i < m; i++)
						{
							s += QR[i][k] * x[i][j];
						}
						s = -s / rkk;
						for (int i = k; i < m; i++)
						{
							x[i][j] += s * QR[i][k];
						}
					}
				}
			}
			return x;
		}
		/// <summary>
		/// Transpose Q.
		/// </summary>
		/// <returns>Q</returns>
		public double[][] GetTransposeQ()
		{
		    // Does the same work as GetQ but writes row j of the n×m result, so that row j equals
		    // column j of Q.
		    double[][] x = new double[n][];
		    for (int i = 0; i < n; i++)
		    {
			    x[i] = new double[m];
		    }
		    for (int k = n - 1; k >= 0; k--)
		    {
			    double[] xk = x[k];
			    PalArrayUtil.Fill(xk, 0, m, 0.0);
			    xk[k] = 1.0;
			    double rkk = QR[k][k];
			    for (int j = k; j < n; j++)
			    {
				    if (rkk != 0)
				    {
					    double s = 0.0;
					    for (int i = k; i < m; i++)
					    {
						    s += QR[i][k] * x[j][i];
					    }
					    s = -s / rkk;
					    for (int i = k; i < m; i++)
					    {
						    x[j][i] += s * QR[i][k];
					    }
				    }
			    }
		    }
		    return x;
		}

		private static double Hypot(double a, double b)
		{
			double r;
			// Divides by the larger magnitude so that r² stays at most 1, avoiding overflow and
			// underflow. When both inputs are 0 the result is 0.
			if (Math.Abs(a) > Math.Abs(b))
			{
				r = b / a;
				r = Math.Abs(a) * System.Math.Sqrt(1 + r * r);
			}
			else if (b != 0)
			{
				r = a / b;
				r = Math.Abs(b) * System.Math.Sqrt(1 + r * r);
			}
			else
			{
				r = 0.0;
			}
			return r;
		}

		/// <summary>
		/// Enumerates index-ordered subsets of src rows, as many as there are entries in src[0],
		/// and keeps the subset whose sorted R diagonals compare best with the current best.
		/// </summary>
		private class QRDecompositionLinestSelector
        {
            private readonly double[][] src;
            private readonly double[][] dest;
            private readonly int[] indices;
            private readonly int[] selectedIndices;
            private readonly double[] selectedRdiag;
            private readonly int startIndex;
			internal QRDecompositionLinestSelector(double[][] src, bool constsHead)
			{
				this.src = src;
				dest = new double[src[0].Length][];
				if (constsHead)
				{
					// With constsHead, row 0 of src is kept in every subset and the enumeration
					// starts at slot 1.
					dest[0] = src[0];
					startIndex = 1;
				}
				else
				{
					startIndex = 0;
				}
				indices = new int[dest.Length];
				selectedIndices = new int[indices.Length];
				// Starts as all zeros, so the first subset with a smallest diagonal above 1e-13 is
				// accepted. If no subset qualifies, SelectData returns all zeros.
				selectedRdiag = new double[indices.Length];
			}
			internal int[] SelectData()
			{
				FillArr(startIndex, startIndex);
				return selectedIndices;
			}
			private void FillArr(int offset, int rowIndex)
			{
				if (rowIndex < dest.Length)
				{
					// Stops early enough that every later slot can still take a distinct row.
					int maxOffset = src.Length - (dest.Length - rowIndex) + 1;
				    for (; offset < maxOffset; offset++)
				    {
					    indices[rowIndex] = offset;
					    dest[rowIndex] = src[offset];
					    FillArr(offset + 1, rowIndex + 1);
				    }
				}
				else
				{
				    QRDecomposition QR = new QRDecomposition(dest, true);
				    double[] diags = QR.RDiag;
				    for (int i = 0; i < diags.Length; i++)
				    {
					    diags[i] = Math.Abs(diags[i]);
				    }
				    // Sorting the absolute diagonals lets the comparison go from the smallest
				    // value upward.
				    Array.Sort(diags);
				    double d = 0;
				    for (int i = 0; i < diags.Length; i++)
				    {
					    double selectedRdi = selectedRdiag[i];
					    double diag = diags[i];
					    if (selectedRdi < 1.0E-13)
					    {
						    // An empty best, or one whose smallest value is 0, is replaced by any
						    // subset whose smallest diagonal is above 1e-13.
						    if (diag > 1.0E-13)
						    {
							    Array.Copy(indices, 0, selectedIndices, 0, indices.Length);
							    Array.Copy(diags, 0, selectedRdiag, 0, diags.Length);
							    return;
						    }
						    break;
					    }
					    else if (diag < 1.0E-13)
					    {
						    return;
					    }
					    else if (diag > selectedRdi)
					    {
						    // The score d adds the ratio where this subset's diagonal is larger
						    // and subtracts the inverse ratio where it is smaller. A positive
						    // total replaces the best. For example, best [1, 4] against [2, 3]
						    // gives 2 − 4/3 > 0.
						    d += diag / selectedRdi;
					    }
					    else if (diag < selectedRdi)
					    {
						    d -= selectedRdi / diag;
					    }
				    }
				    if (d > 0)
				    {
					    Array.Copy(indices, 0, selectedIndices, 0, indices.Length);
					    Array.Copy(diags, 0, selectedRdiag, 0, diags.Length);
				    }
				}
			}
		}
	}
}
