/*
 * Gives the F distribution's density, right-tail probability and right-tail inverse. The density
 * and right tail come from BetaFuncs. The inverse comes from a root search by NleF, whose
 * GetRootNewton result decides whether a value or NaN is returned. Invalid input is reported as 0
 * or NaN rather than as an exception.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// The F distribution functions.
    /// </summary>
    internal abstract class FDistFuncs
    {
        /// <summary>
        /// Probability density of the F distribution.
        /// </summary>
        public static double FDISTPdf(double x, double degrees_freedom1, double degrees_freedom2)
        {
            if (x <= 0.0)
            {
                return 0.0;
            }

            // part is (d1·x)^d1 · d2^d2 / (d1·x + d2)^(d1+d2), built in log space. Its square root
            // divided by x and by B(d1/2, d2/2) is the F density.
            double part = Math.Exp(degrees_freedom1 * Math.Log(degrees_freedom1 * x) + degrees_freedom2 * Math.Log(degrees_freedom2)
                - (degrees_freedom1 + degrees_freedom2) * Math.Log((degrees_freedom1 * x) + degrees_freedom2));
            return Math.Sqrt(part) / x / BetaFuncs.Beta(degrees_freedom1 / 2.0, degrees_freedom2 / 2.0);
        }

        /// <summary>
        /// The dfF(f,df1,df2) method.
        /// </summary>
        /// <param name="x">x</param>
        /// <param name="degrees_freedom1">df1</param>
        /// <param name="degrees_freedom2">df2</param>
        /// <returns>dfF(f,df1,df2).</returns>
        public static double FDIST(double x, double degrees_freedom1, double degrees_freedom2)
        {
            // A negative x, or either degrees-of-freedom value outside [1, 1E10), gives 0. x=0
            // gives 1 because the whole right tail lies above it.
            if (x < 0 || degrees_freedom1 < 1 || degrees_freedom2 < 1 || degrees_freedom1 >= 1E10 || degrees_freedom2 >= 1E10)
            {
                return 0;
            }
            if (x == 0)
            {
                return 1;
            }
            try
            {
                // The right tail P(F > x) equals the lower incomplete beta at d2/(d2+d1·x) with
                // shapes d2/2 and d1/2. For example, d1=d2=2 and x=1 give I_0.5(1,1)=0.5.
                return BetaFuncs.BETADIST(degrees_freedom2 / (degrees_freedom2 + degrees_freedom1 * x),
                    degrees_freedom2 / 2.0, degrees_freedom1 / 2.0);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Inverse of the right-tailed F distribution.
        /// </summary>
        public static double FINVRT(double x, double degrees_freedom1, double degrees_freedom2, out bool isError)
        {
            // isError stays true unless an endpoint case applies or the root search succeeds.
            isError = true;
            if (x < 0 || x > 1 || degrees_freedom1 < 1 || degrees_freedom2 < 1 || degrees_freedom1 >= 1E10 || degrees_freedom2 >= 1E10)
            {
                return double.NaN;
            }
            if (x == 0)
            {
                isError = false;
                // A right-tail probability of 0 returns the large finite value 1E9 and is not
                // flagged as an error.
                return 1E9;
            }
            if (x == 1)
            {
                isError = false;
                return 0;
            }
            try
            {
                FormulaModel.NleF f = new FormulaModel.NleF(degrees_freedom1, degrees_freedom2, x);
                // Probabilities below 1e-5 call GetRootNewton with 2000 as its first argument
                // instead of 1.
                if (x < 0.00001)
                {
                    if (f.GetRootNewton(2000, 100, 1e-10))
                    {
                        isError = false;
                        return f.Result;
                    }
                    return double.NaN;
                }
                if (f.GetRootNewton(1, 100, 1e-10))
                {
                    isError = false;
                    return f.Result;
                }
                return double.NaN;
            }
            catch (Exception)
            {
                // An exception returns 0 while isError remains true.
                return 0;
            }
        }
    }
}
