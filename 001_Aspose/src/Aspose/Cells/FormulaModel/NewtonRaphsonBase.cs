/*
 * Newton–Raphson solver built on a subclass's f and df, with CheckGuess, CheckSolved and
 * CheckResult deciding whether a point is accepted. Solve keeps its best root in _result, marks it
 * in _hasResult and tracks the last relative step in _err.
 */
using System;
namespace Aspose.Cells.FormulaModel
{
	internal abstract class NewtonRaphsonBase
	{
		protected double _result;
		protected bool _hasResult;
		protected double _err;
		public abstract double f(double x);
		public abstract double df(double x);
		protected abstract bool CheckGuess(double x, double tolerance);
		protected abstract bool CheckSolved(double x, double tolerance);
		protected virtual bool CheckResult(double x)
		{
			return true;
		}
		/// <summary>
		/// Each step divides by df and measures |xnew - xold|/|xold|. The first step under
		/// tolerance records the root. Later steps continue only while each shrinks by at least 1%
		/// of the last; otherwise, or when a step rises above tolerance again, the stored root goes
		/// to CheckSolved. It returns false after more than ten consecutive growing steps before
		/// convergence, or when the derivative is below double.Epsilon.
		/// </summary>
		public virtual bool Solve(double xnew, double tolerance, int imax)
		{
			if (this.CheckGuess(xnew, tolerance))
			{
				this._hasResult = true;
				this._result = xnew;
				return true;
			}
			this._err = 1.0;
			int numCounter2 = 0;
			bool flag = false;
			for (int i = 0; i < imax; i++)
			{
				double num = this.df(xnew);
				if (Math.Abs(num) < double.Epsilon)
				{
					if (!this._hasResult && this.CheckResult(xnew))
					{
						this._hasResult = true;
						this._result = xnew;
					}
					return false;
				}
				double xold = xnew;
				xnew = xold - this.f(xold) / num;
				num = Math.Abs(xnew - xold) / Math.Abs(xold);
				if (num <= tolerance)
				{
					if (flag)
					{
						if (num >= this._err)
						{
							return this.CheckSolved(this._result, tolerance);
						}
						this._result = xnew;
						if (num < double.Epsilon || this._err - num < 0.01 * this._err)
						{
							this._err = num;
							return this.CheckSolved(xnew, tolerance);
						}
					}
					else
					{
						flag = true;
						this._hasResult = true;
						this._result = xnew;
					}
				}
				else
				{
					if (flag)
					{
						return this.CheckSolved(this._result, tolerance);
					}
					if (i > 0)
					{
						if (num > this._err)
						{
							numCounter2++;
							if (numCounter2 > 10)
							{
								return false;
							}
						}
						else
						{
							numCounter2 = 0;
						}
					}
				}
				this._err = num;
			}
			if (flag)
			{
				return this.CheckSolved(this._result, tolerance);
			}
			return false;
		}
	}
}
