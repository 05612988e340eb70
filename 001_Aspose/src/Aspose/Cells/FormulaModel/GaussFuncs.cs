/*
 * Computes the inverse of the standard normal CDF and of its right tail, using piecewise rational
 * approximations. When |p - 0.5| ≤ 0.425 the central form Small is used. Otherwise r = √(-ln t) is
 * formed from the smaller tail t, with Intermediate for r ≤ 5 and Tail beyond. The sign is set by
 * the side of 0.5 the input lies on, and the two inverses share these helpers with opposite signs.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Gaussian distribution functions.
    /// </summary>
    internal abstract class GaussFuncs
    {
        /// <summary>
        /// Rational polynomial evaluation
        /// </summary>
        private static double RatEval(double[]a, int na, double[] b, int nb, double x)
        {
            // Evaluate first polynomial
            double res1 = a[na-1];
            // Horner evaluation with coefficients stored lowest degree first; na and nb are the
            // coefficient counts. The result is the ratio of the two polynomials.
            for (int i=na - 1; i>0; i--)
            {
                res1 = (x * res1) + a[i-1];
            }

            // Evaluate second polynomial
            double resb = b[nb-1];
            for (int ii=nb - 1; ii > 0; ii--)
            {
                resb = (x * resb) + b[ii-1];
            }

            return res1 / resb;
        }

        private static double Small(double q)
        {
            double[] first = new double[8] { 3.3871328727963665, 133.14166789178438, 1971.5909503065513, 13731.69376550946, 45921.95393154987, 67265.7709270087, 33430.57558358813, 2509.0809287301227 };
            double[] second = new double[8] { 1.0, 42.31333070160091, 687.1870074920579, 5394.196021424751, 21213.794301586597, 39307.89580009271, 28729.085735721943, 5226.495278852854 };
            // The argument 0.180625 - q² is never negative here, because |q| ≤ 0.425 and 0.425² =
            // 0.180625.
            return q * RatEval(first, 8, second, 8, 0.180625 - (q * q));
        }

        private static double Intermediate(double r)
        {
            double[] first = new double[8] { 1.4234371107496835, 4.630337846156546, 5.769497221460691, 3.6478483247632045, 1.2704582524523684, 0.2417807251774506, 0.022723844989269184, 0.0007745450142783414 };
            double[] second = new double[8] { 1.0, 2.053191626637759, 1.6763848301838038, 0.6897673349851, 0.14810397642748008, 0.015198666563616457, 0.0005475938084995345, 1.0507500716444169E-9 };
            return RatEval(first, 8, second, 8, r - 1.6);
        }

        private static double Tail(double r)
        {
            double[] first = new double[8] { 6.657904643501103, 5.463784911164114, 1.7848265399172913, 0.29656057182850487, 0.026532189526576124, 0.0012426609473880784, 2.7115555687434876E-5, 2.0103343992922881E-7 };
            double[] second = new double[8] { 1.0, 0.599832206555888, 0.1369298809227358, 0.014875361290850615, 0.0007868691311456133, 1.8463183175100548E-5, 1.421511758316446E-7, 2.0442631033899397E-15 };
            return RatEval(first, 8, second, 8, r - 5.0);
        }

        private static bool IsNegInt(double x)
        {
            return (x < 0) && (x == Math.Floor(x));
        }

        #region Inverse Cumulative Area under Gaussian Function

        /// <summary>
        /// Inverse area under normalized unit Gaussian distribution.
        /// </summary>
        /// <param name="P">Input value - CDF value, 0 &lt; P &lt; 1.0</param>
        /// <returns>x statistic with U PDF </returns>
        public static double WqCdfUGaussianPinv(double P)
        {
            // Check for correct input value
            if (P == 1)
            {
                // The exact endpoints return ±100000 in place of infinities.
                return 100000;
            }

            if (P == 0)
            {
                return -100000;
            }

            double q = P - 0.5; // Start the calculation
            if (Math.Abs(q) <= 0.425)
            {
                return Small(q);
            }

            double r;
            // For example, P=0.01 gives q=-0.49, so pp=0.01 and r=√4.605≈2.146. That uses
            // Intermediate, and the result is negated because P < 0.5.
            double pp = (P < 0.5) ? P : 1.0 - P;
            r = Math.Sqrt(-Math.Log(pp));

            double normp;
            if (r <= 5.0)
            {
                normp = Intermediate(r);
            }
            else
            {
                normp = Tail(r);
            }

            return P < 0.5 ? -normp : normp;
        }

        #endregion Inverse Cumulative Area under Gaussian Function

        #region Inverse of Gaussian survivor function

        /// <summary>
        /// Inverse of the right area under normalized unit Gaussian distribution.
        /// </summary>
        /// <param name="Q">Input value - CDF value, 0 &lt; Q &lt; 1.0</param>
        /// <returns>x statistic with U PDF </returns>
        public static double WqCdfUGaussianQinv(double Q)
        {
            // Check input parameter
            if (Q == 1)
            {
                // The endpoint values are the reverse of the lower-tail inverse.
                return -100000;
            }
            else if (Q == 0)
            {
                return 100000;
            }

            double p = Q - 0.5;
            double r;
            if (Math.Abs(p) <= 0.425)
            {
                // By symmetry, the right-tail quantile is the negative of the lower-tail quantile
                // at the same value, so the central form is negated.
                return -Small(p);
            }

            double qq = Q < 0.5 ? Q : 1 - Q;
            r = Math.Sqrt(-Math.Log(qq));
            double normq;
            if (r <= 5.0)
            {
                normq = Intermediate(r);
            }
            else
            {
                normq = Tail(r);
            }

            // The sign rule is reversed from WqCdfUGaussianPinv: a right-tail probability below
            // 0.5 lies on the positive side.
            return Q < 0.5 ? normq : -normq;
        }

        #endregion Inverse of Gaussian survivor function
    }
}
