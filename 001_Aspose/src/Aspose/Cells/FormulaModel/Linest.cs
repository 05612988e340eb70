/*
 * Fits Y as a linear combination of the rows of X by least squares, using the QR factors from
 * QRDecomposition and the matrix helpers in CalcMatrix. Each X[j] holds one variable's value for
 * every observation. Columns whose R diagonal falls below 1e-12 are dropped and the fit is redone
 * on the rest. When X has more variables than Y has observations, LinestSelector tries subsets of
 * Y.Length variables and keeps the best one. Indices then maps the returned coefficients back to
 * rows of X.
 */
using System;
using Aspose.Cells.Collections;
using Aspose.Cells.FormulaModel;

namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// Calculate f(x) Y=C1+C2X1+C3X2+...+CnXn-1.
	/// </summary>
	internal class Linest
	{
        private readonly double[] m_Coef;
        private readonly double m_Err;
		private int[] m_Indices;
		
		/// <summary>
		/// When there are more variables than observations, the direct fit cannot be used, so the
		/// selector enumerates subsets; it may return null if no subset gives a fit with a known
		/// variable set.
		/// </summary>
		internal static Linest CalcLinestCoef(double[] Y, double[][] X)
		{
			if (X.Length > Y.Length)
			{
                Linest selected = new LinestSelector(Y, X).Select();
                return selected;
			}
			else
			{
				Linest lin = new Linest(Y,X);
			    return lin;
			}
		}
		
		/// <summary>
		/// Constractor.
		/// </summary>
		/// <param name="Y">Right vector</param>
		/// <param name="X">Left matrix by rows.</param>
		internal Linest(double[] Y, double[][] X)
		{
			// Passing true transposes X, so the decomposition sees an observations-by-variables
			// matrix.
			QRDecomposition QR = new QRDecomposition(X, true);
			double[] diags = QR.RDiag;
			for (int i = 0; i < diags.Length; i++)
			{
				double diag = diags[i];
				// The first diagonal entry below the threshold triggers one rebuild: every column
				// with an entry below 1e-12 is removed, and the loop is left through the break
				// after the new decomposition.
				if (diag < 1e-12)
				{
					IntArrayList indiceList = new IntArrayList(diags.Length - 1);
				    for (i = 0; i < diags.Length; i++)
				    {
					    diag = diags[i];
					    if (diag >= 1e-12)
					    {
						    indiceList.Add(i);
					    }
				    }
					
				    // m_Indices records, in ascending order, the positions in the caller's X of
				    // the rows kept, so Coefficient[k] belongs to X[m_Indices[k]].
				    m_Indices = new int[indiceList.Count];
					double[][] X2 = new double[m_Indices.Length][];
				    for (i = 0; i < m_Indices.Length; i++)
				    {
					    int index = indiceList[i];
					    m_Indices[i] = index;
					    X2[i] = X[index];
				    }
					X = X2;
					QR = new QRDecomposition(X,true);
					break;
				}
			}
			// The least-squares solution is R⁻¹·Qᵀ·Y; a null product is treated as failure.
			double[][] x_mat = CalcMatrix.MMult(CalcMatrix.MInverse(QR.GetR()),QR.GetTransposeQ());
			// calc x_mat * y_mat
			if (x_mat == null)
			{
				// Coefficient stays null in this case, and the large error ranks the fit last in
				// LinestSelector comparisons.
				m_Err = Double.MaxValue;
			}
			else
			{
				m_Coef = new double[x_mat.Length];
				for (int i = 0; i < x_mat.Length; i++) 
				{
					double[] x1 = x_mat[i];
					double res = 0;
					for (int j = 0; j < x1.Length; j++) 
					{		// immediately evaluating ymat Matrix of length 1
						res += x1[j] * Y[j];
					}
					m_Coef[i] = res;
				}
				x_mat = null; // no use in calculations below
				double error = 0;
				// Err is the residual sum of squares, Σ(predicted − Y[i])², taken over the kept
				// rows of X only.
				for (int i = Y.Length - 1; i > -1; i--)
				{
					double sum = 0;
					for (int j = 0; j < X.Length; j++)
					{
						sum += m_Coef[j] * X[j][i];
					}
					sum -= Y[i];
					error += sum * sum;
				}
				m_Err = error;
			}
		}
		internal double[] Coefficient
		{
			get
			{
				return m_Coef;
			}
		}
		internal double Err
		{
			get
			{
				return m_Err;
			}
		}
		/// <summary>
		/// Null when the constructor kept every row and the selector did not set it; otherwise it
		/// holds positions in the caller's X.
		/// </summary>
		internal int[] Indices
		{
			get
			{
				return m_Indices;
			}
		}
		
		/// <summary>
		/// Enumerates index-ordered subsets of src rows, each of size Y.Length, and fits each one;
		/// it stops early at an exact fit that keeps every chosen row.
		/// </summary>
		private class LinestSelector
		{
            private double[] Y;
            private readonly double[][] src;
            private readonly double[][] dest;
            private readonly int[] indices;
            /// <summary>
            /// Slot k holds the lowest-error fit that kept k+1 variables.
            /// </summary>
            private readonly Linest[] linestOfVarCount;
		    private bool found = false;
			internal LinestSelector(double[] Y, double[][] src)
			{
			    this.Y = Y;
				this.src = src;
				dest = new double[Y.Length][];
				indices = new int[Y.Length];
				linestOfVarCount = new Linest[Y.Length];
			}
			/// <summary>
			/// Returns the fit that kept the most variables, since the search runs from the highest
			/// slot down.
			/// </summary>
			internal Linest Select()
			{
				FillArr(0, 0);
			    for (int i = linestOfVarCount.Length - 1; i > -1; i--)
			    {
				    if (linestOfVarCount[i] != null)
				    {
					    return linestOfVarCount[i];
				    }
			    }
				return null;
			}
			private void FillArr(int offset, int rowIndex)
			{
				if (rowIndex < dest.Length)
				{
					// Leaves enough later rows to fill the remaining slots. For example, with 3
					// source rows and 2 slots, slot 0 takes row 0 or 1, which gives the pairs
					// {0,1}, {0,2} and {1,2}.
					int maxOffset = src.Length - (dest.Length - rowIndex) + 1;
				    for (; offset < maxOffset; offset++)
				    {
					    indices[rowIndex] = offset;
					    dest[rowIndex] = src[offset];
					    FillArr(offset + 1, rowIndex + 1);
						if (found)
						{
							return;
						}
				    }
				}
				else
				{
				    // dest is reused and overwritten for each combination; this is safe because
				    // Linest reads X only inside its constructor.
				    Linest linst = new Linest(Y, dest);
				    if (linst.m_Indices != null)
				    {
					    int index = linst.m_Indices.Length - 1;
					    if (linestOfVarCount[index] == null || linst.Err < linestOfVarCount[index].Err)
					    {
						    linestOfVarCount[index] = linst;
						    for (int i = 0; i < linst.m_Indices.Length; i++)
						    {
							    // Local positions within dest are translated through indices into
							    // row numbers of src.
							    linst.m_Indices[i] = indices[linst.m_Indices[i]];
						    }
					    }
				    }
				    else
				    {
					    int index = indices.Length - 1;
					    if (linestOfVarCount[index] == null || linst.Err < linestOfVarCount[index].Err)
					    {
						    linestOfVarCount[index] = linst;
						    int[] newindices = new int[indices.Length];
						    Array.Copy(indices, 0, newindices, 0, indices.Length);
						    linst.m_Indices = newindices;
							// A full-rank fit with zero residual cannot be beaten, so the whole
							// search ends here.
							if (linst.Err == 0)
							{
								found = true;
							}
					    }
				    }
				}
			}
		}
	}
}
