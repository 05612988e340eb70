/*
 * Numeric helpers for a formula calculator: an error-function approximation, Bessel functions of
 * four kinds for integer order, screening and base conversion of binary, octal and hex digit
 * strings, and a unit converter that returns formula nodes. All members are static and keep no
 * shared state; each call builds its coefficient tables as local arrays. Bessely calls Besselj,
 * and Besselk calls Besseli, to get the logarithmic term of their small-argument forms. Each
 * Bessel routine computes orders 0 and 1 directly and reaches higher orders by a three-term
 * recurrence. The Check methods return null for strings that are too long or hold a bad digit, and
 * ConvertString reads ten-digit strings with a high leading digit as negative.
 */
using System;
namespace Aspose.Cells.FormulaModel  {
	internal class CalcEngineer {
		/// <summary>
		/// Piecewise polynomial approximation of the error function. It is built from |x|, and the
		/// sign of x is restored at the end, since erf is odd.
		/// </summary>
		internal static double CalERF(double x) {
            // Five blocks of 13 coefficients, highest power first; block k serves z squared in [k,
            // k+1), which covers every z below 2.2 because 2.2 squared is 4.84.
            double[] CoefP = {5.958930743E-11,-1.13739022964E-9,1.466005199839E-8,-1.635035446196E-7,1.6461004480962E-6,
                             -1.492559551950604E-5,1.20553311222992640E-04,-8.5483269811296659E-4,5.2239776248232225E-3,
                             -2.68661706450773342E-2,0.11283791670954882,-0.376126389031837530,      1.1283791670955126,
                             2.372510631E-11,-4.5493253732E-10,5.90362766598E-9,-6.642090827576E-8,6.7595634268133E-7,
                             -6.21188515924E-6,5.10388300970969E-5,-0.00037015410692956176,0.00233307631218881,
                             -1.254988477718219210E-02,5.65706114682704200E-02,-0.21379664776456006,0.8427007929497149,
                             9.49905026E-12,-1.8310229805E-10,2.39463074E-9,-2.7214443696090E-8,2.8045522331686E-7,
                             -2.618300224828970E-6,2.1954550567687810E-5,-1.63589869213726560E-4,0.0010705215356411031,
                             -6.0828471811359009E-3,0.029869784652462584,-0.13055593046562267,0.674933236039655,
                             3.82722073E-12,-7.421598602E-11,9.793057408E-10,-1.126008898854E-8, 1.1775134830784E-7,
                             -1.1199275838265E-6,9.62023443095201E-6,-7.40440213507077300E-5,0.0005068999365414488,
                             -3.075530514392729E-3,1.66897789255316570E-2,-8.5485345947813120E-2,0.5690907664239364,
                             1.55296588E-12,-3.032205868E-11,4.0424830707E-10,-4.71135111493E-9,5.011915876293E-8,
                             -4.8722516178974E-7,4.30683284629395E-6,-3.4450261453857640E-5,0.00024879276133931664,
                             -1.62940941748079280E-03,9.8878637393235050E-3,-0.059624268394423040,0.49766113250947636};
            
            // Five blocks of 13 coefficients, highest power first; block k serves z in [k+2, k+3),
            // so the integer parts 2 through 6 of z below 6.9.
            double[] CoefQ = {-2.9734388465E-10,2.69776334046E-9,-6.40788827665E-9,-1.6678201321E-8,-2.18543881486860E-7,
                            2.66246030457984E-6,1.61272215704788600E-5,-2.56163610255066270E-04,1.538084243237536400E-4,
                            8.15533022524928E-3,-1.402283663896319300E-2,-1.97468924953830230E-1,0.7151172032884284,
                            -1.951073787E-11,-3.2302692214E-10,5.22461866919E-9,3.42940918551E-9,-3.57728743102720E-7,
                            1.99999357926540E-7,2.687044575042908E-5,-1.1843240273775776E-4,-8.099172895603227E-4,
                            6.610629705022412E-3,9.0953092235482730E-3,-0.20160072778491014,0.5116969671872764,
                            3.147682272E-11,-4.8465972408E-10,6.3675740242E-10,3.377623323271E-8,-1.5451139637086000E-7,
                            -2.0334062473843800E-6,1.9472045252950570E-5,2.85414723165322800E-5,-0.0010156506315220028,
                            2.71187003520095660E-3,0.023280950354228107,-0.167250211231168760,0.32490054966649434,
                            2.31936337E-11,-6.303206648E-11,-2.64888267434E-9,2.050708040581E-8,1.1371857327578E-7,
                            -2.11211337219663E-6,3.68797328322935E-6,9.823686253424796E-5,-0.0006586024399045536,
                            -0.0007528581489523087,0.025854344242029606,-0.11637092784486193,0.1826733677529661,
                            -3.67789363E-12,2.0876046746E-10,-1.93319027226E-9,-4.35953392472E-9,1.8006992266137E-7,
                            -7.8441223763969000E-7,-6.75407647949153E-6,8.428418334440096E-5,-0.00017604388937031816,
                            -2.397296114350716E-3,0.020641290238760230,-0.06905562880005864,0.09084526782065479
            };

            double value;
            double z;
            double ret;
            int i;

            // Get Z
            z = Math.Abs(x);
            value = 0.0;
            ret = 0.0;
            i = 0;

            if (z < 2.2)
            {
                value = z*z;
                // The integer part of z squared picks the block and the fraction is the polynomial
                // variable: for z=1.5, z squared is 2.25, so i=2, value=0.25 and the block starts
                // at index 26.
                i = (int)value;
                value -= i;
                i *= 1*13;
                // Horner evaluation of the degree-12 polynomial in value, from the block's first
                // (highest) coefficient to its thirteenth.
                ret = (((((((((((CoefP[i] * value + CoefP[i + 1]) * value + CoefP[i + 2]) * value + CoefP[i + 3]) * value + CoefP[i + 4]) * value + CoefP[i + 5]) * value + CoefP[i + 6]) * value + CoefP[i + 7]) * value + CoefP[i + 8]) * value + CoefP[i + 9]) * value + CoefP[i + 10]) * value + CoefP[i + 11]) * value + CoefP[i + 12];
                ret *= z;
            }
            else if (z < 6.9)
            {
                // The integer part of z picks the block: for z=3.4, i=3, value=0.4 and the block
                // starts at index 13.
                i = (int)z;
                value = z - i;
                i =1* 13 * (i - 2);
                ret = (((((((((((CoefQ[i] * value + CoefQ[i + 1]) * value + CoefQ[i + 2]) * value + CoefQ[i + 3]) * value + CoefQ[i + 4]) * value + CoefQ[i + 5]) * value + CoefQ[i + 6]) * value + CoefQ[i + 7]) * value + CoefQ[i + 8]) * value + CoefQ[i + 9]) * value + CoefQ[i + 10]) * value + CoefQ[i + 11]) * value + CoefQ[i + 12];
                // Three squarings and the final square give the 16th power of the polynomial p, so
                // the result is 1 minus p to the 16th and cannot exceed 1.
                ret *= ret;
                ret *= ret;
                ret *= ret;
                ret = 1.0 - ret * ret;
            }
            else
            {
                // From 6.9 upward the result is taken as exactly 1 before the sign is applied.
                ret = 1.0;
            }
            if (x < 0)
            {
                ret = -ret;
            }
		return ret;

		}

		/// <summary>
		/// Modified Bessel function of the first kind for integer order: orders 0 and 1 come from
		/// polynomial fits split at |x| = 3.75, and higher orders from a normalised downward
		/// recurrence.
		/// </summary>
		internal static double Besseli(double x, int n) {

            double[] smallI0 = {1.0, 3.5156229, 3.0899424, 1.2067492, 0.2659732, 0.0360768, 0.0045813};
			double[] smallI1 = {0.5, 0.87890594, 0.51498869, 0.15084934, 0.02658773, 0.00301532, 0.00032411};
			double[] largeI0 = {0.39894228, 0.01328592, 0.00225319, -0.00157565, 0.00916281, -0.02057706, 0.02635537, -0.01647633, 0.00392377};
			double[] largeI1 = {0.39894228, -0.03988024, -0.00362018, 0.00163801, -0.01031555, 0.02282967, -0.02895312, 0.01787654, -0.00420059};


			int j,i;
			double value;
			double z;
			double ret=0.0;
			double retm1;
			double tox,bi,bip1;

			// A negative order is treated as its absolute value.
			if (n<0) n=-n;

			z=Math.Abs(x);
			if (n != 1) /* We don't need I0 when n=1 */
			{
			if (z < 3.75)
			{
				// Polynomial in (x/3.75) squared, evaluated by Horner's rule from smallI0[6] down
				// to smallI0[0].
				value=x/3.75*(x/3.75);
				ret=smallI0[6];
				for (i=6-1;i> -1;i--)
					ret=ret*value+smallI0[i];
			}
			else
			{
				// From 3.75 upward the polynomial is in 3.75/z, which stays at or below 1, and
				// exp(z)/sqrt(z) carries the growth; z rather than x is used because order 0 is
				// even.
				value=3.75/z;
				ret=largeI0[9-1];
				for (i=9-2;i> -1;i--)
					ret=ret*value+largeI0[i];
				ret=ret*Math.Exp(z)/Math.Sqrt(z);
			}
			}
			
			if (n == 0) return (ret);

			retm1=ret; /* We've already got I0 */
			if (z < 3.75)
			{
			// Same variable as for order 0; the polynomial is multiplied by z and the sign of x is
			// put back below, because order 1 is odd.
			value=x/3.75*(x/3.75);
			ret=smallI1[6];
			for (i=6-1;i> -1;i--)
				ret=ret*value+smallI1[i];
			ret*=z;
			}
			else
			{
			value=3.75/z;
			ret=largeI1[9-1];
			for (i=9-2;i> -1;i--)
				ret=ret*value+largeI1[i];
			ret=ret*Math.Exp(z)/Math.Sqrt(z);
			}
			if (x < 0.0)
			ret=-ret;

			if (n == 1) return (ret);

			// For order 2 and up the value at zero is 0; returning here also keeps 2.0/z below
			// from dividing by zero.
			if (x == 0.0) return (0.0);

			/* Finally, compute the nth Bessel function by recurrence */

			tox=2.0/z;
			// z is reused from here on to hold the order-n value, so tox has to be taken from it
			// first.
			z=0.0;
			bip1=1.0;
			bi=0.0;
			// Start order for the downward recurrence is twice n plus floor(sqrt(40n)): for n=2
			// that is 2*(2+8) = 20.
			j=n+(int) Math.Sqrt((40.0*n));
			j=2*j;
			
			// Each pass forms order i-1 from orders i and i+1; the seed of 0 and 1 is arbitrary,
			// because only ratios within the sequence are used.
			for (i=j;i>0;i--)
			{
			ret=bi+i*tox*bip1;
			bi=bip1;
			bip1=ret;
			// All three live values are scaled by the same factor, so their ratios and the final
			// result stay the same while overflow is avoided.
			if (Math.Abs(bip1) > 1.0e10)
			{
				z*=1.0e-10;
				bi*=1.0e-10;
				bip1*=1.0e-10;
			}
			// After the shift, bi holds the order-n value of this unnormalised sequence.
			if (i == n) z=bi;
			}
			// After the last pass bip1 holds the order-0 value of the same sequence, so dividing
			// by it and multiplying by the directly computed order-0 value in retm1 normalises the
			// order-n value.
			ret=z*retm1/bip1;
			// For odd n the function is odd in x, so only then is the sign flipped for negative x.
			if ((x < 0.0) && (n % 2 == 1))
			ret=-ret;

			return (ret);

		}

		/// <summary>
		/// Bessel function of the first kind for integer order: orders 0 and 1 come from rational
		/// fits below |x| = 8 and amplitude-phase forms above, and higher orders from upward or
		/// downward recurrence depending on how |x| compares with n.
		/// </summary>
		internal static double Besselj(double x, int n) {
			int i,m;
            double[] smallNum0 = { 5.7568490574E+10, -1.3362590354E+10,
				6.51619640700E+08, -1.121442418E+07,
				77392.33017, -184.9052456 };
            double[] smallDen0 = { 5.75684904110E+10, 1.02953298500E+09,
				9.49468071800E+06, 5.92726485300E+04,
				2.67853271200E+02, 1.0 };
            double[] smallNum1 = { 7.23626142320E+10, -7.8950592350E+09,
				2.42396853100E+08, -2.972611439E+06,
				15704.4826, -30.16036606};
            double[] smallDen1 = { 1.44725228443E+11, 2.30053517800E+09,
				1.85833047400E+07, 9.94474339400E+04,
				3.76999139700E+02, 1.0};
			
			double[] largeP0 = {1.0, -1.098628627E-3, 2.734510407E-5,
						   -2.073370639E-6, 0.2093887211E-6};

			double[] largeQ0 = {-0.01562499995, 0.1430488765E-3,
				-6.911147651E-6, 0.7621095161E-6,
				-0.934935152E-7};
			double[] largeP1 = {1.0, 0.00183105, -3.516396496E-5,
				2.457520174E-6, -0.240337019E-6};
			double[] largeQ1 = {0.04687499995,-0.2002690873E-3,
				0.8449199096E-5, -0.88228987E-6,
				0.105787412E-6};
			

			double value;
			double z;
			double val1;
			double val2;
			double phase;
			double ret=0.0;
			double retm1,retm2,retp1,retc;

			/* x can be positive or negative */
			z=Math.Abs(x);

			
			if (n <0) n=-n;
			if (n != 1) /* We don't need J0 when n=1 */
			{
			if (z < 8.0)
			{
				// Ratio of two degree-5 polynomials in z squared, numerator and denominator
				// evaluated together by Horner's rule.
				value=z*z;
				ret=smallNum0[6-1];
				val1=smallDen0[6-1];
				for (i=6-2;i> -1;i--)
				{
				ret=ret*value+smallNum0[i];
				val1=val1*value+smallDen0[i];
				}
				ret/=val1;
			}
			else
			{	
				// For z of 8 and above, two polynomials in (8/z) squared give terms that are
				// combined with the cosine and sine of a shifted phase and scaled by a factor in
				// 1/sqrt(z).
				val2=8.0/z;
				value=val2*val2;
				ret=largeP0[5-1];
				val1=largeQ0[5-1];
				for (i=5-2;i>=0 ;i--)
				{
				ret=ret*value+largeP0[i];
				val1=val1*value+largeQ0[i];
				}
				phase=z-0.785398164;
				ret=ret*Math.Cos(phase)-val2*val1*Math.Sin(phase);
				ret*=Math.Sqrt(0.636619772/z);
			}
			}

			if (n == 0) return (ret);

			retm1=ret; /* We've already got J0 */

			if (z < 8.0)
			{
			value=z*z;
			ret=smallNum1[6-1];
			val1=smallDen1[6-1];
			for (i=6-2;i>=0 ;i--)
			{
				ret=ret*value+smallNum1[i];
				val1=val1*value+smallDen1[i];
			}
			// Multiplying by x rather than z keeps the odd sign of order 1.
			ret=x*ret/val1;
			}
			else
			{
			val2=8.0/z;
			value=val2*val2;
			ret=largeP1[5-1];
			val1=largeQ1[5-1];
			for (i=5-2;i>=0 ;i--)
			{
				ret=ret*value+largeP1[i];
				val1=val1*value+largeQ1[i];
			}
			phase=z-2.356194491;
			ret=ret*Math.Cos(phase)-val2*val1*Math.Sin(phase);
			// The factor x/z is plus or minus 1, which carries the sign of x here too.
			ret=ret*x*Math.Sqrt(0.636619772/z)/z;
			}

			if (n == 1) return (ret);

			retm2=retm1;
			retm1=ret;

			// For order 2 and up the value at zero is 0, returned before 2.0/z is formed.
			if (x == 0.0) return (0.0);
			val2=2.0/z;
			// Upward recurrence is taken only when z is larger than n; otherwise the downward form
			// below is used.
			if (z> 1.0*n) /* Perform upward recurrence */
			{
			// ret was computed with the sign of x, so order 1 is turned back into its value at
			// |x|; order 0 is even and needs no change, and the sign for odd n is put back at the
			// end.
			if (x < 0)
				retm1=-retm1;
			// Each pass forms order i+1 from orders i and i-1: for n=2 and z=5 the single pass
			// gives (2/5)*J1 - J0.
			for (i=1;i<= n-1;i++)
			{
				ret=val2*i*retm1-retm2;
				retm2=retm1;
				retm1=ret;
			}
			}
			else /* Perform downward recurrence */
			{
			  // Even start order: for n=3 it is (3+10)/2 = 6, doubled to 12, so the loop runs i
			  // from 11 down to 0.
			  m=(n+(int) Math.Sqrt((40.0*n)))/2;
			  m=2*m;
			  ret=0.0;
			  retc=0.0;
			  retm1=1.0;
			  retm2=0.0;
			  for (i=m-1;i>=0;i--)
			  {
				// retp1 is order i, formed from retm1 (order i+1) and retm2 (order i+2) of an
				// unnormalised sequence seeded with 1 and 0.
				retp1=val2*(i+1)*retm1-retm2;
				retm2=retm1;
				retm1=retp1;
				if (Math.Abs(retm1) > 1.0e10)
				{
				  /* We have to rescale the numbers!!! */
				  retm1*=1.0e-10;
				  retm2*=1.0e-10;
				  // ret and retc hold values from the same sequence, so they are scaled as well,
				  // or the final ratio would be wrong.
				  ret*=1.0e-10;
				  retc*=1.0e-10;
				}
				// Even orders are summed into retc; order 0 is added on the last pass.
				if (((i+2) % 2) == 0)
				  retc+=retm1;
				// On this pass retm2 holds the order-n value.
				if ((i+1) == n)
				  ret=retm2;
			  }
			  // Twice the even-order sum minus the order-0 value in retm1 gives J0 + 2(J2 + J4 +
			  // ...) of the sequence, the sum that ret is divided by to normalise it.
			  retc=2.0*retc-retm1;
			  ret/=retc;
			}
			if ((x < 0.0) && (n % 2 == 1))
			ret=-ret;

			return (ret);

			}

			/// <summary>
			/// Bessel function of the second kind for integer order, computed at |x|: orders 0 and
			/// 1 from rational fits plus logarithmic terms below 8 and amplitude-phase forms above,
			/// and higher orders by upward recurrence.
			/// </summary>
			internal static double Bessely(double x, int n) {
				int i;
                double[] smallNum0 = {-2957821389.0,  7062834065.0,
								 -512359803.6, 10879881.29,
								 -86327.92757, 228.4622733};
                double[] smallDen0 = {40076544269.0, 745249964.8,
								 7189466.438, 47447.2647,
								 226.1030244, 1.0};
                double[] smallNum1 = {-4900604943000.0, 1275274390000.0,
								 -51534381390.0, 734926455.1,
								 -4237922.726, 8511.937935};
                double[] smallDen1 = {24995805700000.0, 424441966400.0,
								 3733650367.0, 22459040.02,
								 102042.605, 354.9632885, 1.0};

                double[] largeP0 = {1.0, -1.098628627E-3, 2.734510407E-5,
							   -2.073370639E-6, 0.2093887211E-6};

				double[] largeQ0 = {-0.01562499995, 0.1430488765E-3,
									-6.911147651E-6, 0.7621095161E-6,
									-0.934935152E-7};
				double[] largeP1 = {1.0, 0.00183105, -3.516396496E-5,
									2.457520174E-6, -0.240337019E-6};
				double[] largeQ1 = {0.04687499995,-0.2002690873E-3,
									0.8449199096E-5, -0.88228987E-6,
									0.105787412E-6};


				double value;
				double z;
				double val1;
				double val2;
				double ret=0.0;
				double retm1,retm2;
				double lx;

			/* We shall assume that positive x only is needed */
			if (n <0) n=-n;
			if (x < 0.0) x=-x;
			// At zero it returns -1.0e70, before the logarithm or 8.0/x is taken.
			if (x == 0.0) return(-1.0e70);
			if (n != 1) /* No need for Y0 when n=1 */
			{
			  if (x < 8.0)
			  {
				value=x*x;
				ret=smallNum0[6-1];
				val1=smallDen0[6-1];
				for (i=6-2; i>=0 ;i--)
				{
				  ret=ret*value+smallNum0[i];
				  val1=val1*value+smallDen0[i];
				}
				ret/=val1;
				// Adds a term in J0(x) times ln x to the rational part; x is already non-negative
				// when Besselj is called.
				ret+=0.636619772*Besselj(x,0)*Math.Log(x);
			  }
			  else
			  {
				val2=8.0/x;
				value=val2*val2;
				ret=largeP0[5-1];
				val1=largeQ0[5-1];
				for (i=5-2;i>=0 ;i--)
				{
				  ret=ret*value+largeP0[i];
				  val1=val1*value+largeQ0[i];
				}
				z=x-0.785398164;
				// Compared with Besselj, sine and cosine trade places in the combination.
				ret=ret*Math.Sin(z)+val2*val1*Math.Cos(z);
				ret*=Math.Sqrt(0.636619772/x);
			  }
			}

			if (n == 0) return (ret);
			retm1=ret; /* We've already got Y0 */
			if (x < 8.0)
			{
			  value=x*x;
			  ret=smallNum1[6-1];
			  // smallDen1 has 7 entries against 6 in smallNum1: the loop folds in entries 6 to 1
			  // through shifted indices and entry 0 is added after it, so the denominator is one
			  // degree higher.
			  val1=smallDen1[7-1];
			  for (i=6-2;i>=0;i--)
			  {
				ret=ret*value+smallNum1[i];
				val1=val1*value+smallDen1[i+1];
			  }
			  val1=val1*value+smallDen1[0];
			  ret=x*ret/val1;
			  lx=Math.Log(x);
			  // Adds the J1(x) times ln x term and subtracts 1/x, scaled by the same constant as
			  // in the order-0 case.
			  ret+=0.636619772*(((double)Besselj(x,1))*lx-1.0/x);
			}
			else
			{
			  val2=8.0/x;
			  value=val2*val2;
			  ret=largeP1[5-1];
			  val1=largeQ1[5-1];
			  for (i=5-2;i>=0 ;i--)
			  {
				ret=ret*value+largeP1[i];
				val1=val1*value+largeQ1[i];
			  }
			  z=x-2.356194491;
			  ret=ret*Math.Sin(z)+val2*val1*Math.Cos(z);
			  ret*=Math.Sqrt(0.636619772/x);
			}
			if (n == 1) return (ret);
			retm2=retm1;
			retm1=ret;
			val2=2.0/x;
			// Only upward recurrence is used, in the same three-term form as in Besselj: for n=2
			// the result is (2/x)*Y1 - Y0.
			for (i=1;i<= n-1;i++)
			{
			  ret=val2*i*retm1-retm2;
			  retm2=retm1;
			  retm1=ret;
			} 
			return (ret);
			}

			/// <summary>
			/// Modified Bessel function of the second kind for integer order, computed at |x|:
			/// orders 0 and 1 from polynomial fits split at x = 2, with Besseli supplying the
			/// logarithmic term, and higher orders by upward recurrence.
			/// </summary>
			internal static double Besselk(double x, int n) {
				int i;
                

				double[] smallK0 = {-0.57721566, 0.4227842,
								 0.23069756, 0.0348859,
								 0.00262698, 0.0001075, 0.0000074};
				double[] smallK1 = {1.0, 0.15443144, -0.67278579,
								 -0.18156897, -0.01919402,
								 -0.00110404, -0.00004686};
				double[] largeK0 = {1.25331414, -0.07832358, 0.02189568,
								 -0.01062446, 0.00587872,
								 -0.0025154, 0.00053208};
				double[] largeK1 = {1.25331414, 0.23498619, -0.0365562,
								 0.01504268, -0.00780353,
								 0.00325614, -0.00068245};

				double value;
				double val2;
				double ret=0.0;
				double retm1,retm2;

			  if (n < 0) n=-n;
			  if (x < 0.0) x=-x;
			  // At zero it returns 1.0e70, before the logarithm or 2.0/x is taken.
			  if (x == 0.0) return(1.0e70);

			  if (n != 1)
			  {
				if (x <= 2.0)
				{
				  // For x up to 2, a polynomial in x squared over 4 minus I0(x) times ln(x/2).
				  value=x*x/4.0;
				  ret=smallK0[6];
				  for (i=6-1;i>=0;i--)
					ret=ret*value+smallK0[i];
				  ret-=(double)Besseli(x,0)*Math.Log(x/2.0);
				}
				else
				{
				  // Above 2, a polynomial in 2/x times exp(-x)/sqrt(x).
				  val2=2.0/x;
				  ret=largeK0[6];
				  for (i=6-1;i>=0;i--)
					ret=ret*val2+largeK0[i];
				  ret=ret*Math.Exp(-x)/Math.Sqrt(x);
				}
			  }
			  if (n == 0) return (ret);

			  retm1=ret;
			  if (x <= 2.0)
			  {
				value=x*x/4.0;
				ret=smallK1[6];
				for (i=6-1;i>=0;i--)
				  ret=ret*value+smallK1[i];
				// The polynomial is divided by x and I1(x) times ln(x/2) is added.
				ret=ret/x+(double)Besseli(x,1)*Math.Log(x/2.0);
			  }
			  else
			  {
				val2=2.0/x;
				ret=largeK1[6];
				for (i=6-1;i>=0;i--)
				  ret=ret*val2+largeK1[i];
				ret=ret*Math.Exp(-x)/Math.Sqrt(x);
			  }
			  if (n == 1) return (ret);
			  // retm1 holds order 0 and retm2 order 1; each pass forms order i+1 as order i-1 plus
			  // (2i/x) times order i, adding where the J and Y recurrences subtract, so for n=2
			  // and x=1 the result is K0 + 2*K1.
			  retm2=ret;
			  val2=2.0/x;
			  for (i=1;i<= n-1;i++)
			  {
				ret=retm1+i*val2*retm2;
				retm1=retm2;
				retm2=ret;
			  }
			  return (ret);
			}
			/*********************************************/
			/*** All the functions relating to Bitwise ***/
			/*********************************************/
            internal static string CheckBIN(string s) {
                // A string longer than 10 digits is rejected with null.
                if (s.Length > 10) return null;
                int firstChar = 0;
                // Scanning right to left leaves firstChar at the leftmost non-zero digit; zeros
                // are skipped, and any other character that is not 1 ends the check with null.
                for (int i = s.Length - 1; i > -1; i--) {
                    if (s[i] == '0') continue;
                    if (s[i] != '1') return null;
                    firstChar = i;
                }
                // Leading zeros are dropped, so "0010" gives "10"; when firstChar stays 0, as for
                // "000" or an empty string, s comes back unchanged.
                return firstChar > 0 ? s.Substring(firstChar) : s;
            }

            internal static string CheckOCT(string s) {
                if (s.Length > 10) return null;
                int firstChar = 0;
                for (int i = s.Length - 1; i > -1; i--) {
                    if (s[i] == '0') continue;
                    // Digits 1 to 7 are accepted, and zeros were already skipped above.
                    if (s[i] < '0' || s[i] > '7') return null;
                    firstChar = i;
                }
                return firstChar > 0 ? s.Substring(firstChar) : s;
            }

            internal static string CheckHEX(string s) {
                if (s.Length > 10) return null;
                int firstChar = 0;
                for (int i = s.Length - 1; i > -1; i--) {
                    if (s[i] == '0') continue;
                    // Zeros were already skipped above, so this accepts 1 to 9 and a to f in
                    // either case; letters keep their case in the returned string.
                    if ((s[i] <= '0' || s[i] > '9') && (s[i] < 'a' || s[i] > 'f') && (s[i] < 'A' || s[i] > 'F'))
                        return null;                    
                    firstChar = i;
                }
                return firstChar > 0 ? s.Substring(firstChar) : s;
            }

            /// <summary>
            /// Parses s in fromBase and writes the value in toBase, reading ten-digit binary, octal
            /// and hex strings with a high leading digit as negative two's complement values.
            /// </summary>
            internal static string ConvertString(string s, int fromBase, int toBase) {
                long val = 0;
                if (fromBase == 2) {
                    // A 10-digit binary string starting with 1 is negative: the low 9 bits are
                    // inverted by XOR with 511, 1 is added and the sum is negated, so "1111111111"
                    // gives -1 and "1000000000" gives -512.
                    if (s.Length == 10 && s[0] == '1')
                        val -= (Convert.ToInt64(s.Substring(1, 9), fromBase) ^ 511) + 1;
                    else
                        val = Convert.ToInt64(s, fromBase);
                } else if (fromBase == 8) {
                    // A 10-digit octal string starting with 4 to 7 is a negative 30-bit two's
                    // complement value, so 2^30 is subtracted: "7777777777" gives -1.
                    if (s.Length == 10 && s[0] >= '4' && s[0] <= '7')
                        val = Convert.ToInt64(s, fromBase) - 0x40000000L;
                    else
                        val = Convert.ToInt64(s, fromBase);
                } else if (fromBase == 16) {
                    // A 10-digit hex string starting with 8 to F (or f) is a negative 40-bit two's
                    // complement value, so 2^40 is subtracted: "FFFFFFFFFF" gives -1 and
                    // "FFFFFFFFFE" gives -2.
                    if (s.Length == 10 && "89ABCDEF".IndexOf(s.ToUpper()[0]) >= 0)
                        val = Convert.ToInt64(s, fromBase) - 0x10000000000L;
                    else
                        val = Convert.ToInt64(s, fromBase);
                } else {
                    // Any other base goes straight to Convert.ToInt64, which accepts only 2, 8, 10
                    // and 16 and throws for any other base.
                    val = Convert.ToInt64(s, fromBase);
                }
                // Convert.ToString also accepts only bases 2, 8, 10 and 16; in bases 2, 8 and 16 a
                // negative value is written as 64-bit two's complement digits, and ToUpper makes
                // hex letters capital.
                return Convert.ToString(val, toBase).ToUpper();
            }
            /***********************/
            /*** CONVERT FUNS    ***/
            /***********************/    
            internal static IFormulaCalcNode CalcConvert(double number, string from_unit, string to_unit) {
                // Identical unit names return the number at once, even for a name that no group
                // below lists.
                if (from_unit == to_unit) return FormulaNodeValueUtil.ToFormulaNode(number);
                // Each case group is one dimension; a to_unit outside the group of from_unit gives
                // the NA error node.
                switch (from_unit) {
                    case "km":
                    case "m":
                    case "mi":
                    case "Nmi":
                    case "in":
                    case "ft":
                    case "yd":
                    case "ang":
                    case "Pica":
                        switch (to_unit) {
                            case "km":
                            case "m":
                            case "mi":
                            case "Nmi":
                            case "in":
                            case "ft":
                            case "yd":
                            case "ang":
                            case "Pica":
                                break;
                            default:
                                return FormulaNodeError.NAInstance;
                        }
                        // Length goes through inches: 1 mi to ft is 63360/12 = 5280.
                        return new FormulaCalcNodeDouble(number * (UnitToInch(from_unit)/ UnitToInch(to_unit)));

                    case "F":
                    case "C":
                    case "K":
                        switch (to_unit) {
                            case "F":
                            case "C":
                            case "K":                                
                                // Temperature goes through Celsius: 212 F gives (212-32)*5/9 = 100
                                // C, which gives 373.15 K.
                                return new FormulaCalcNodeDouble(ConvertTemperatureFromC(ConvertTemperatureToC(number, from_unit), to_unit));
                            default:
                                return FormulaNodeError.NAInstance;
                        }

                    case "yr":
                    case "day":
                    case "hr":
                    case "mn":
                    case "sec":
                        switch (to_unit) {
                            case "yr":
                            case "day":
                            case "hr":
                            case "mn":
                            case "sec":
                                // Time goes through hours: 1 day to mn is 24/(1/60) = 1440.
                                return new FormulaCalcNodeDouble(number * UnitToHour(from_unit) / UnitToHour(to_unit));
                            default:
                                return FormulaNodeError.NAInstance;
                        }

                    case "tsp":
                    case "tbs":
                    case "oz":
                    case "cup":
                    case "pt":
                    case "us_pt":
                    case "uk_pt":
                    case "qt":
                    case "gal":
                    case "lt":
                    case "l":
                    case "ml":
                        switch (to_unit) {
                            case "tsp":
                            case "tbs":
                            case "oz":
                            case "cup":
                            case "pt":
                            case "us_pt":
                            case "uk_pt":
                            case "qt":
                            case "gal":
                            case "lt":
                            case "l":
                            case "ml":
                                // Volume goes through millilitres: 1 gal to l is 3785.41/1000,
                                // about 3.785.
                                return new FormulaCalcNodeDouble(number * UnitToMLiter(from_unit) / UnitToMLiter(to_unit));
                            default:
                                return FormulaNodeError.NAInstance;
                        }

                    case "ozm":
                    case "lbm":
                    case "kg":
                    case "g":
                        switch (to_unit) {
                            case "ozm":
                            case "lbm":
                            case "kg":
                            case "g":
                                // Mass goes through grams: 1 lbm to ozm is 453.59237/28.349523125
                                // = 16.
                                return new FormulaCalcNodeDouble(number * UnitToGram(from_unit) / UnitToGram(to_unit));
                            default:
                                return FormulaNodeError.NAInstance;
                        }
                }
                // Reached only when from_unit is in no group; the number comes back unchanged,
                // whatever to_unit is.
                return new FormulaCalcNodeDouble(number);
            }
            /// <summary>
            /// Grams per unit; "g" and any unlisted name fall to the default of 1.
            /// </summary>
            private static double UnitToGram(string unit) {
                switch (unit) {
                    case "ozm":
                        return 28.349523125;
                    case "lbm":
                        return 453.59237;
                    case "kg":
                        return 1000;
                    default:
                        return 1;
                }
            }

            /// <summary>
            /// Millilitres per unit; "pt" and "us_pt" share one value, and "ml" falls to the
            /// default of 1.
            /// </summary>
            private static double UnitToMLiter(string unit) {
                switch (unit) { 
                    case "tsp":
                        return 4.928924902900179;
                    case "tbs":
                        return 14.78677470870054;
                    case "oz":
                        return 29.5735295625;
                    case "cup":
                        return 236.58839533920863;
                    case "pt": case "us_pt":
                        return 473.17567119968953; // http://en.wikipedia.org/wiki/Pint
                    case "uk_pt":
                        return 568.2463916354131;
                    case "qt":
                        return 946.3513423993791;
                    case "gal":
                        return 3785.412534257983;
                    case "lt": case "l":
                        return 1000;
                    default:
                        return 1;
                }
            }

            /// <summary>
            /// Hours per unit; a year counts as 365.25 days, which is 8766 hours.
            /// </summary>
            private static double UnitToHour(string unit) {
                switch (unit) {
                    case "yr":
                        return 365.25 * 24;
                    case "day":
                        return 24;
                    case "hr":
                        return 1;
                    case "mn":
                        return 1.0 / 60;
                    case "sec":
                        return 1.0 / 3600;
                    default:
                        return 1;
                }
            }

            /// <summary>
            /// Only the first character of unit is examined, so an empty name would throw;
            /// CalcConvert passes only "F", "C" or "K".
            /// </summary>
            private static double ConvertTemperatureToC(double value, string unit) {
                switch (unit[0]) {
                    case 'F':
                        return (value - 32) * 5.0 / 9;
                    case 'C':
                        return value;
                    case 'K':
                        return (value - 273.15);
                }
                return value;
            }
            /// <summary>
            /// Reverses ConvertTemperatureToC, with 1.8 in place of 5/9 inverted.
            /// </summary>
            private static double ConvertTemperatureFromC(double value, string unit) {
                switch (unit[0]) {
                    case 'F':
                        return value * 1.8 + 32;
                    case 'C':
                        return value;
                    case 'K':
                        return (value + 273.15);
                }
                return value;
            }
			/// <summary>
			/// Inches per unit; "km" is 100000/2.54, about 39370.08, and "m" is 100/2.54, about
			/// 39.37.
			/// </summary>
			private static double UnitToInch(string unit){
				switch(unit){
                    // https://www.unitconverters.net/length/kilometer-to-mile.htm
                    case "km":
                        return 100000 / 2.54;
                    case "m":
                        return 100 / 2.54;
                    case "mi":
                        return 63360;
                    case "Nmi":
                        return 72913.38583;
                    case "in":
                        return 1;
                    case "ft":
                        return 12;
                    case "yd":
                        return 36;
                    case "ang":
                        return 3.93701E-09;
                    //http://en.wikipedia.org/wiki/Pica_(typography)
                    case "Pica":
                        return 0.013888889;
					default:
						return 1;
				}
			}
		}
	}
