/*
 * Numerical integration of Func over an interval. The two subclasses set Func to a density from
 * GammaFuncs or TDistFuncs, using parameters fixed in the constructor. The iterative routines
 * refine an estimate until two successive results differ by less than eps, some with a cap on
 * passes. The halving routines reuse the previous estimate, so each pass evaluates only the new
 * midpoints. GetValueLgreGauss and GetValueHermiteGauss evaluate Func once at five fixed points,
 * and GetValuePart works from arrays the caller passes instead of Func. The routines keep no state
 * between calls.
 */
using System;
namespace Aspose.Cells.FormulaModel
{
	internal class InteGammaDist : IntegralBase
	{
		private double alpha;
		private double beta;
		public InteGammaDist(double a, double b)
		{
			this.alpha = a;
			this.beta = b;
		}
		public override double Func(double x)
		{
			return GammaFuncs.GammaDistPdf(x, this.alpha, this.beta);
		}
	}
	internal abstract class IntegralBase
	{
		public abstract double Func(double x);
		/// <summary>
		/// Starts from the one-interval trapezoid (b-a)(f(a)+f(b))/2. Each pass adds the r
		/// midpoints of the current h-wide intervals as (t0 + h·Σf(mid))/2, then doubles r and
		/// halves h; for a=0, b=1 the first pass samples only x=0.5. Nothing caps the number of
		/// passes, so eps must be attainable for the loop to finish.
		/// </summary>
		public double GetValueTrapezia(double a, double b, double eps)
		{
			int i;
			double n = b - a;
			double last = 0.0;
			double flb = this.Func(a);
			double y = this.Func(b);
			int r = 1;
			double h = n;
			double t0 = n * (flb + y) / 2.0;
			double t2 = eps + 1.0;
			while (t2 >= eps)
			{
				double t = 0.0;
				i = 0;
				while (i <= r - 1)
				{
					double xij = a + ((double)i + 0.5) * h;
					t += this.Func(xij);
					i++;
				}
				last = (t0 + h * t) / 2.0;
				t2 = Math.Abs(t0 - last);
				t0 = last;
				r += r;
				h /= 2.0;
			}
			return last;
		}
		/// <summary>
		/// Uses the same halving as GetValueTrapezia, but combines each new trapezoid value t with
		/// the previous one as (4t - s0)/3 and tests convergence on these combined values. For x²
		/// on [0,1]: s0=0.5, t=(0.5+0.25)/2=0.375 and result=(1.5-0.5)/3=1/3.
		/// </summary>
		public double GetValueSimpson(double a, double b, double eps)
		{
			double result = 0.0;
			int r = 1;
			double h = b - a;
			double s0 = h * (this.Func(a) + this.Func(b)) / 2.0;
			double tld = s0;
			double t2 = eps + 1.0;
			while (t2 >= eps)
			{
				double sd = 0.0;
				for (int i = 0; i <= r - 1; i++)
				{
					double xi = a + ((double)i + 0.5) * h;
					sd += this.Func(xi);
				}
				double t = (s0 + h * sd) / 2.0;
				result = (4.0 * t - s0) / 3.0;
				t2 = Math.Abs(result - tld);
				s0 = t;
				tld = result;
				r += r;
				h /= 2.0;
			}
			return result;
		}
		public double GetValueATrapezia(double a, double b, double d, double eps)
		{
			double h = b - a;
			double[] s = new double[2];
			s[0] = 0.0;
			double fa = this.Func(a);
			double fb = this.Func(b);
			double t = h * (fa + fb) / 2.0;
			this.ppp(a, b, h, fa, fb, t, eps, d, s);
			double result = s[0];
			return result;
		}
		/// <summary>
		/// Compares the trapezoid t0 over [x0,x1] with the two half trapezoids built from the
		/// midpoint value y. If they agree within eps, or the half-width would fall below d, the
		/// finer sum is added to t[0]. Otherwise each half recurses, left before right, with eps
		/// divided by 1.4. Endpoint values are passed down, so each call evaluates Func only at its
		/// midpoint.
		/// </summary>
		private void ppp(double x0, double x1, double h, double f0, double f1, double t0, double eps, double d, double[] t)
		{
			double xx = x0 + h / 2.0;
			double y = this.Func(xx);
			double t2 = h * (f0 + y) / 4.0;
			double t3 = h * (y + f1) / 4.0;
			double delt = Math.Abs(t0 - (t2 + t3));
			if (delt < eps || h / 2.0 < d)
			{
				t[0] += t2 + t3;
				return;
			}
			double h2 = h / 2.0;
			double eps2 = eps / 1.4;
			this.ppp(x0, xx, h2, f0, y, t2, eps2, d, t);
			this.ppp(xx, x1, h2, y, f1, t3, eps2, d, t);
		}
		/// <summary>
		/// s holds the current row of the extrapolation table. Each new trapezoid value is combined
		/// with s[j-1] as (4^j·t - s[j-1])/(4^j - 1) for j=1..k. Passes stop at k=13, so s[k-1]
		/// never goes past s[13].
		/// </summary>
		public double GetValueRomberg(double a, double b, double eps)
		{
			double r = 0.0;
			double[] s = new double[14];
			double h = b - a;
			s[0] = h * (this.Func(a) + this.Func(b)) / 2.0;
			int k = 1;
			int l = 1;
			double t2 = eps + 1.0;
			while (t2 >= eps && k <= 13)
			{
				double t = 0.0;
				for (int i = 0; i <= l - 1; i++)
				{
					double xi = a + ((double)i + 0.5) * h;
					t += this.Func(xi);
				}
				t = (s[0] + h * t) / 2.0;
				double head = 1.0;
				for (int j = 1; j <= k; j++)
				{
					head *= 4.0;
					r = (head * t - s[j - 1]) / (head - 1.0);
					s[j - 1] = t;
					t = r;
				}
				t2 = Math.Abs(r - s[k - 1]);
				k++;
				s[k - 1] = r;
				l += l;
				h /= 2.0;
			}
			return r;
		}
		/// <summary>
		/// xx[k-1] holds the step size, halved each pass, and pp holds continued-fraction
		/// coefficients built by reciprocal differences of the new trapezoid value against earlier
		/// coefficients. The fraction is then evaluated backwards to give arg. When a difference is
		/// below double precision relative to 1, the coefficient is set to 1E+35 instead of
		/// dividing. Passes stop at k=9, keeping both arrays in bounds.
		/// </summary>
		public double GetValuePq(double a, double b, double eps)
		{
			int k = 1;
			int l = 1;
			double h = b - a;
			double arg = 0.0;
			double[] xx = new double[10];
			double[] pp = new double[10];
			xx[0] = h;
			double t = h * (this.Func(a) + this.Func(b)) / 2.0;
			double r = t;
			pp[0] = r;
			double t2 = 1.0 + eps;
			while (t2 >= eps && k <= 9)
			{
				double tp = 0.0;
				for (int i = 0; i <= l - 1; i++)
				{
					double xi = a + ((double)i + 0.5) * h;
					tp += this.Func(xi);
				}
				double t3 = (t + h * tp) / 2.0;
				k++;
				xx[k - 1] = xx[k - 2] / 2.0;
				arg = t3;
				int ifeq = 0;
				int j = 2;
				while (ifeq == 0 && j <= k)
				{
					double h2 = arg - pp[j - 2];
					if (Math.Abs(h2) + 1.0 == 1.0)
					{
						ifeq = 1;
					}
					else
					{
						arg = (xx[k - 1] - xx[j - 2]) / h2;
					}
					j++;
				}
				pp[k - 1] = arg;
				if (ifeq != 0)
				{
					pp[k - 1] = 1E+35;
				}
				arg = pp[k - 1];
				for (j = k; j >= 2; j--)
				{
					arg = pp[j - 2] - xx[j - 2] / arg;
				}
				t2 = Math.Abs(arg - r);
				r = arg;
				t = t3;
				h /= 2.0;
				l += l;
			}
			return arg;
		}
		/// <summary>
		/// Sums n terms of fb and fa against sin and cos of m·b and m·a. Term l cycles through sin,
		/// cos, -sin, -cos by k = l mod 4 (for l=6, k=2) and is divided by m raised to l+1. s needs
		/// two slots: s[1] is negated at the end, and s[0] is also returned.
		/// </summary>
		public double GetValuePart(double a, double b, int m, int n, double[] fa, double[] fb, double[] s)
		{
			double f5 = Math.Sin((double)m * a);
			double f6 = Math.Sin((double)m * b);
			double f7 = Math.Cos((double)m * a);
			double f8 = Math.Cos((double)m * b);
			double[] pha = new double[4];
			double[] phb = new double[4];
			double[] pta = new double[4];
			double[] ptb = new double[4];
			pha[0] = f5;
			pha[1] = f7;
			pha[2] = -f5;
			pha[3] = -f7;
			phb[0] = f6;
			phb[1] = f8;
			phb[2] = -f6;
			phb[3] = -f8;
			pta[0] = f7;
			pta[1] = -f5;
			pta[2] = -f7;
			pta[3] = f5;
			ptb[0] = f8;
			ptb[1] = -f6;
			ptb[2] = -f8;
			ptb[3] = f6;
			s[0] = 0.0;
			s[1] = 0.0;
			int f9 = 1;
			for (int l = 0; l <= n - 1; l++)
			{
				int k = l - (l / 4 << 2);
				f9 *= m;
				s[0] += (fb[l] * phb[k] - fa[l] * pha[k]) / (1.0 * f9);
				s[1] += (fb[l] * ptb[k] - fa[l] * pta[k]) / (1.0 * f9);
			}
			s[1] = -s[1];
			return s[0];
		}
		/// <summary>
		/// Splits [a,b] into n equal pieces, n = 1, 2, 3, and so on. On each piece it maps the five
		/// nodes t[j] from [-1,1] onto the piece and weights Func by ch[j], then scales the total
		/// by h/2. It stops when the change relative to 1+|result| is below eps, or once the piece
		/// width reaches 0.1% of b-a.
		/// </summary>
		public double GetValueLegdGauss(double a, double b, double eps)
		{
			int n = 1;
			double[] t = new double[]
			{
				-0.9061798459,
				-0.5384693101,
				0.0,
				0.5384693101,
				0.9061798459
			};
			double[] ch = new double[]
			{
				0.2369268851,
				0.4786286705,
				0.5688888889,
				0.4786286705,
				0.2369268851
			};
			double result = 0.0;
			double h = b - a;
			double temp = Math.Abs(0.001 * h);
			double hh = 1E+35;
			double t2 = eps + 1.0;
			while (t2 >= eps && Math.Abs(h) > temp)
			{
				result = 0.0;
				for (int i = 1; i <= n; i++)
				{
					double xl = a + ((double)i - 1.0) * h;
					double xr = a + (double)i * h;
					double res = 0.0;
					for (int j = 0; j <= 4; j++)
					{
						double x = ((xr - xl) * t[j] + (xr + xl)) / 2.0;
						res += this.Func(x) * ch[j];
					}
					result += res;
				}
				result = result * h / 2.0;
				t2 = Math.Abs(result - hh) / (1.0 + Math.Abs(result));
				hh = result;
				n++;
				h = (b - a) / (double)n;
			}
			return result;
		}
		/// <summary>
		/// Returns Σ cl[i]·Func(xl[i]) over five fixed points; it takes no bounds or tolerance.
		/// </summary>
		public double GetValueLgreGauss()
		{
			double[] xl = new double[]
			{
				0.2635599,
				1.4134029,
				3.596426,
				7.0858099,
				12.6408
			};
			double[] cl = new double[]
			{
				0.6790941054,
				1.638487956,
				2.769426772,
				4.315944,
				7.10489623
			};
			double sumc = 0.0;
			for (int i = 0; i <= 4; i++)
			{
				double x = xl[i];
				sumc += cl[i] * this.Func(x);
			}
			return sumc;
		}
		/// <summary>
		/// The same fixed five-point weighted sum, with its own nodes symmetric about zero.
		/// </summary>
		public double GetValueHermiteGauss()
		{
			double[] xl = new double[]
			{
				-2.020182,
				-0.9585719,
				0.0,
				0.9585719,
				2.020182
			};
			double[] cl = new double[]
			{
				1.181469599,
				0.9865791417,
				0.9453089237,
				0.9865791417,
				1.181469599
			};
			double sumc = 0.0;
			for (int i = 0; i <= 4; i++)
			{
				double x = xl[i];
				sumc += cl[i] * this.Func(x);
			}
			return sumc;
		}
	}
	internal class InteT : IntegralBase
	{
		private double _degrees_freedom;
		public InteT(double degrees_freedom)
		{
			this._degrees_freedom = degrees_freedom;
		}
		public override double Func(double x)
		{
			return TDistFuncs.TDISTPdf(x, this._degrees_freedom);
		}
	}
}
