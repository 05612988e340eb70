/*
 * Root finders for equations in one variable. Subclasses override whichever Func overload a method
 * calls, and the defaults return 0 or do nothing. GetRootBisect and GetRootBisect_wq scan a range
 * for sign changes and fill a caller's array, and GetRoot_WangQI refines the latter's results
 * through RootChord. GetRootNewton, GetRootFisherWang, GetRootAitken and GetRootPq start from a
 * guess and store their answer in _result, read through Result.
 */
using System;
namespace Aspose.Cells.FormulaModel
{
	internal abstract class NlEquationBase
	{
		public NlEquationBase()
		{
		}
		protected double _result;
		public double Result
		{
			get
			{
				return this._result;
			}
		}
		protected virtual double Func(double x)
		{
			return 0.0;
		}
		protected virtual double Func(double[] x)
		{
			return 0.0;
		}
		protected virtual void Func(double x, double[] y)
		{
		}
		protected virtual double Func(double x, double y)
		{
			return 0.0;
		}
		protected virtual double Func(double[] x, double[] y)
		{
			return 0.0;
		}
		protected virtual void FuncMJ(double[] x, double[] p)
		{
		}
		/// <summary>
		/// Walks from xStart in steps of dblStep and counts a point as a root when |Func| is below
		/// eps. A sign change across a step is bisected until the bracket is narrower than eps or
		/// the midpoint is within eps of zero. After each root the scan resumes half a step past
		/// it. x must hold nNumRoots entries, and the return value is how many were stored.
		/// </summary>
		public int GetRootBisect(int nNumRoots, double[] x, double xStart, double xEnd, double dblStep, double eps)
		{
			int j = 0;
			double xLeft = xStart;
			double yLeft = this.Func(xLeft);
			while (xLeft <= xEnd + dblStep / 2.0 && j != nNumRoots)
			{
				if (Math.Abs(yLeft) < eps)
				{
					j++;
					x[j - 1] = xLeft;
					xLeft += dblStep / 2.0;
					yLeft = this.Func(xLeft);
				}
				else
				{
					double xRight = xLeft + dblStep;
					double yRight = this.Func(xRight);
					if (Math.Abs(yRight) < eps)
					{
						j++;
						x[j - 1] = xRight;
						xLeft = xRight + dblStep / 2.0;
						yLeft = this.Func(xLeft);
					}
					else
					{
						if (yLeft * yRight > 0.0)
						{
							yLeft = yRight;
							xLeft = xRight;
						}
						else
						{
							int iFlag = 0;
							while (iFlag == 0)
							{
								if (Math.Abs(xRight - xLeft) < eps)
								{
									j++;
									x[j - 1] = (xRight + xLeft) / 2.0;
									xLeft = xRight + dblStep / 2.0;
									yLeft = this.Func(xLeft);
									iFlag = 1;
								}
								else
								{
									double xMid = (xRight + xLeft) / 2.0;
									double yMid = this.Func(xMid);
									if (Math.Abs(yMid) < eps)
									{
										x[j] = xMid;
										j++;
										iFlag = 1;
										xLeft = xMid + dblStep / 2.0;
										yLeft = this.Func(xLeft);
									}
									else if (yLeft * yMid < 0.0)
									{
										xRight = xMid;
										yRight = yMid;
									}
									else
									{
										xLeft = xMid;
										yLeft = yMid;
									}
								}
							}
						}
					}
				}
			}
			return j;
		}
		/// <summary>
		/// Func(x, y) must put the function value in y[0] and its derivative in y[1]. A zero
		/// derivative is replaced by the largest double, so the step becomes tiny, and a step to
		/// zero or below restarts at 0.1. The loop ends when both the step and |f| are under eps,
		/// or after nMaxIt steps. The last iterate is stored and true is returned either way.
		/// </summary>
		public bool GetRootNewton(double x, int nMaxIt, double eps)
		{
			double[] y = new double[2];
			int n = nMaxIt;
			double xOld = x;
			this.Func(xOld, y);
			double t6 = eps + 1.0;
			double xNew = 0.0;
			while (t6 >= eps && n != 0)
			{
				if (y[1] == 0.0)
				{
					y[1] = Math.Abs(-1.7976931348623157E+308);
				}
				xNew = xOld - y[0] / y[1];
				if (xNew <= 0.0)
				{
					xNew = Math.Abs(0.1);
				}
				this.Func(xNew, y);
				t6 = Math.Abs(xNew - xOld);
				double checkRoot = Math.Abs(y[0]);
				if (checkRoot > t6)
				{
					t6 = checkRoot;
				}
				xOld = xNew;
				n--;
			}
			this._result = xNew;
			return true;
		}
		/// <summary>
		/// Treats Func as decreasing in x and first moves the window. While both ends are above y
		/// it slides right by the window width; while both are below it slides left, stopping at 0.
		/// It then bisects until the width is under 1E-11 of the original. All three phases share a
		/// 300-iteration budget, and false means the budget ran out. If no bisection runs, the
		/// incoming x is stored.
		/// </summary>
		public bool GetRootFisherWang(double x, double y, double start, double end)
		{
			double h = end - start;
			double fisherwang_tol = 1E-11;
			int iteration = 0;
			int iterationMax = 300;
			while (this.Func(start) > y && this.Func(end) > y && iteration < iterationMax)
			{
				start = end;
				end += h;
				iteration++;
			}
			while (this.Func(start) < y && this.Func(end) < y && iteration < iterationMax)
			{
				end = start;
				start -= h;
				iteration++;
				if (start < 0.0)
				{
					start = 0.0;
				}
			}
			while (Math.Abs(start - end) > h * fisherwang_tol && iteration < iterationMax)
			{
				x = (start + end) / 2.0;
				if (this.Func(x) > y)
				{
					start = x;
				}
				else
				{
					end = x;
				}
				iteration++;
			}
			this._result = x;
			return iteration != iterationMax;
		}
		/// <summary>
		/// Iterates x = Func(x) and speeds it up each round from xOld, y1 = Func(xOld) and y2 =
		/// Func(y1) by the Aitken formula. It returns true once y1 and y2 agree within eps, or
		/// false after nMaxIt rounds; either way the last point is stored.
		/// </summary>
		public bool GetRootAitken(double x, int nMaxIt, double eps)
		{
			int flag = 0;
			int k = 0;
			double xOld = x;
			flag = 0;
			while (flag == 0 && k != nMaxIt)
			{
				k++;
				double y1 = this.Func(xOld);
				double y2 = this.Func(y1);
				if (Math.Abs(y1 - y2) < eps)
				{
					xOld = y2;
					flag = 1;
				}
				else
				{
					xOld = y2 - (y2 - y1) * (y2 - y1) / (y2 - 2.0 * y1 + xOld);
				}
			}
			this._result = xOld;
			return flag != 0;
		}
		/// <summary>
		/// Makes up to 10 restarts of 8 evaluations each. The first three points are xx, xx+0.1 and
		/// xx+0.2, and later points are the previous prediction. xa receives reciprocal-difference
		/// coefficients of x against the values in fa. The backward loop evaluates that continued
		/// fraction at f = 0 to predict the root. Any |f| under eps forces both loops to exit and
		/// returns true.
		/// </summary>
		public bool GetRootPq(double x, double eps)
		{
			int iflag = 0;
			int iN = 10;
			int i = 0;
			double pi = 1E+35;
			double xx = x;
			double arg = 0.0;
			double[] xa = new double[10];
			double[] fa = new double[10];
			while (iN != 0)
			{
				iN--;
				int iter = 0;
				i = iN;
				while (iter <= 7)
				{
					double xl;
					if (iter <= 2)
					{
						xl = xx + 0.1 * (double)iter;
					}
					else
					{
						xl = arg;
					}
					double y = this.Func(xl);
					fa[iter] = y;
					arg = xl;
					if (iter == 0)
					{
						xa[0] = xl;
					}
					else
					{
						int ifeq = 0;
						int j = 0;
						while (ifeq == 0 && j <= iter - 1)
						{
							double h = arg - xa[j];
							if (Math.Abs(h) + 1.0 == 1.0)
							{
								ifeq = 1;
							}
							else
							{
								arg = (fa[iter] - fa[j]) / h;
							}
							j++;
						}
						xa[iter] = arg;
						if (ifeq != 0)
						{
							xa[iter] = pi;
						}
						arg = 0.0;
						for (int j2 = iter - 1; j2 >= 0; j2--)
						{
							if (Math.Abs(xa[j2 + 1] + arg) + 1.0 == 1.0)
							{
								arg = pi;
							}
							else
							{
								arg = -fa[j2] / (xa[j2 + 1] + arg);
							}
						}
						arg += xa[0];
					}
					if (Math.Abs(fa[iter]) >= eps)
					{
						iter++;
					}
					else
					{
						iter = 10;
						iN = 0;
						iflag = 1;
					}
				}
				xx = arg;
			}
			this._result = arg;
			return iflag != 0;
		}
		/// <summary>
		/// Secant steps between xOld and xMid, for up to nMaxIt. It returns xMid once a step is
		/// shorter than eps. It returns xOld when the new point is NaN, as with 0/0 when the two
		/// values coincide, or when the two points are equal. If the steps run out, it returns the
		/// incoming x.
		/// </summary>
		public double RootChord(double x, double x0, double x1, int nMaxIt, double eps)
		{
			double xOld = x0;
			double xMid = x1;
			for (int l = 0; l < nMaxIt; l++)
			{
				double xNew = xMid - this.Func(xMid) * (xMid - xOld) / (this.Func(xMid) - this.Func(xOld));
				if (double.IsNaN(xNew))
				{
					x = xOld;
					return x;
				}
				if (xMid == xOld)
				{
					x = xOld;
					return x;
				}
				if (Math.Abs(xNew - xMid) < eps)
				{
					x = xMid;
					return x;
				}
				xOld = xMid;
				xMid = xNew;
			}
			return x;
		}
		/// <summary>
		/// The same scan as GetRootBisect, but bisection stops once the bracket is narrower than
		/// 2.0 rather than eps.
		/// </summary>
		public int GetRootBisect_wq(int nNumRoots, double[] x, double xStart, double xEnd, double dblStep, double eps)
		{
			int j = 0;
			double xLeft = xStart;
			double yLeft = this.Func(xLeft);
			while (xLeft <= xEnd + dblStep / 2.0 && j != nNumRoots)
			{
				if (Math.Abs(yLeft) < eps)
				{
					j++;
					x[j - 1] = xLeft;
					xLeft += dblStep / 2.0;
					yLeft = this.Func(xLeft);
				}
				else
				{
					double xRight = xLeft + dblStep;
					double yRight = this.Func(xRight);
					if (Math.Abs(yRight) < eps)
					{
						j++;
						x[j - 1] = xRight;
						xLeft = xRight + dblStep / 2.0;
						yLeft = this.Func(xLeft);
					}
					else
					{
						if (yLeft * yRight > 0.0)
						{
							yLeft = yRight;
							xLeft = xRight;
						}
						else
						{
							int iFlag = 0;
							while (iFlag == 0)
							{
								if (Math.Abs(xRight - xLeft) < 2.0)
								{
									j++;
									x[j - 1] = (xRight + xLeft) / 2.0;
									xLeft = xRight + dblStep / 2.0;
									yLeft = this.Func(xLeft);
									iFlag = 1;
								}
								else
								{
									double xMid = (xRight + xLeft) / 2.0;
									double yMid = this.Func(xMid);
									if (Math.Abs(yMid) < eps)
									{
										x[j] = xMid;
										j++;
										iFlag = 1;
										xLeft = xMid + dblStep / 2.0;
										yLeft = this.Func(xLeft);
									}
									else if (yLeft * yMid < 0.0)
									{
										xRight = xMid;
										yRight = yMid;
									}
									else
									{
										xLeft = xMid;
										yLeft = yMid;
									}
								}
							}
						}
					}
				}
			}
			return j;
		}
		/// <summary>
		/// Coarse roots are found with eps 1E-20, so in practice only sign changes or exact zeros
		/// count. Each is then refined by RootChord from points 0.5 either side, clamped to
		/// [xStart, xEnd], and written back into x[i]. Returns false only when no coarse root is
		/// found.
		/// </summary>
		public bool GetRoot_WangQI(int nNumRoots, double[] x, double xStart, double xEnd, double dblStep, double eps)
		{
			int numRoots = this.GetRootBisect_wq(nNumRoots, x, xStart, xEnd, dblStep, 1E-20);
			if (numRoots == 0)
			{
				return false;
			}
			for (int i = 0; i < numRoots; i++)
			{
				double xLeft = x[i] - 0.5;
				double xRight = x[i] + 0.5;
				if (xLeft < xStart)
				{
					xLeft = xStart;
				}
				if (xRight > xEnd)
				{
					xRight = xEnd;
				}
				x[i] = this.RootChord(x[i], xLeft, xRight, 100, eps);
			}
			return true;
		}
	}
}
