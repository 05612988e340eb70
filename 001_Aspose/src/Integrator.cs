using System;
using System.Web;

/// <summary>
/// Class for  numerical computation of integrals for given function.
/// If initial data precision to be high enough then result precision 
/// will be nearly to machine epsilon
/// </summary>
internal abstract class Integrator
{
	/// <summary>
	/// Function f(x) to be integrated
	/// </summary>
	public abstract double Evaluate(double p0);

	/// <summary>
	/// Calculation of integral using trapeze method
	/// <param name="a">lower limit of integral</param>
	/// <param name="b">upper limit of integral</param>
	/// <param name="eps">tolerance for calculations</param>
	/// <returns>numerical value of integral</returns>
	/// </summary>
	public double IntegrateTrapezoid( double a, double b, double eps ) 
	{
		// There is no iteration limit: the loop ends only when two successive estimates differ by
		// less than eps, so eps must be positive and reachable in floating point.
		double q = 0.0;
		// Initialize Variables
		int n = 1;
		double h = b - a;
		double t1 = h * ( Evaluate( a ) + Evaluate( b ) ) / 2;
		// Starting the error one above eps forces at least one refinement pass.
		double eps1 = eps + 1;
		// Use trapezoid rule with an increasing number of points to
		// compute the integral of F(X) from A to b.  Stop when
		// successive integrals being produced are within eps of one another.
		while ( eps1 >= eps ) 
		{
			double sum2 = 0.0;
			for ( int k = 0; k <= n - 1; k++ ) 
			{
				double x = a + ( k + .5 ) * h;
				sum2 = sum2 + Evaluate( x );
			}
			
			// Each pass halves h and adds only the new midpoints, so earlier evaluations are
			// reused. With n=2, h is half the width and the pass samples a+h/2 and a+3h/2.
			q = ( t1 + h * sum2 ) / 2.0;
			eps1 = Math.Abs( t1 - q );
			t1 = q;
			n += n;
			h = h / 2.0;
		}
		return q;
	}

	/// <summary>
	/// Calculation of integral using Simpson's method
	/// <param name="a">lower limit of integral</param>
	/// <param name="b">upper limit of integral</param>
	/// <param name="eps">tolerance for calculations</param>
	/// <returns>numerical value of integral</returns>
	/// </summary>
	public double IntegrateSimpson( double a, double b, double eps ) 
	{
		// Same refinement as the trapezoid rule, with Richardson extrapolation on top. There is no
		// iteration limit here either.
		double q = 0.0;
		// Initialize Variables
		int n = 1;
		double h = b - a;
		double t1 = h * ( Evaluate( a ) + Evaluate( b ) ) / 2;
		double t2 = t1;
		double eps1 = eps + 1;
		// Use Simpson's rule with an increasing number of points to
		// compute the integral of F(X) from A to b.  Stop when
		// successive integrals are within tol of one another.
		while ( eps1 >= eps ) 
		{
			// Use .5 * T1 + .5 * M as integral's approximation
			double sum2 = 0.0;
			for ( int k = 0; k <= n - 1; k++ ) 
			{
				double x = a + ( k + .5 ) * h;
				sum2 = sum2 + Evaluate( x );
			}
			
			double mid = ( t1 + h * sum2 ) / 2.0;
			// Combining the new and the previous trapezoid estimates as (4*mid - t1)/3 gives
			// Simpson's rule. The stop test compares successive Simpson values held in t2, not
			// trapezoid values.
			q = ( 4 * mid - t1 ) / 3;
			eps1 = Math.Abs( q - t2 );
			t1 = mid;
			t2 = q;
			n += n;
			h = h / 2;
		}
		return q;
	}
	/// <summary>
	/// Calculation of integral using "Integral divided by half" method
	/// <param name="a">lower limit of integral</param>
	/// <param name="b">upper limit of integral</param>
	/// <param name="par1">special parameter of calculations</param>
	/// <param name="eps">tolerance for calculations</param>
	/// <returns>numerical value of integral</returns>
	/// </summary>
	public double IntegrateAdaptive( double a, double b, double par1, double eps ) 
	{
		// A one-element array is used as a running sum that every recursive call adds its accepted
		// pieces to.
		double[] result = new double[2];
		double h = b - a;
		result[0] = 0.0;
		double fa = Evaluate( a );
		double fb = Evaluate( b );
		double f1 = h * ( fa + fb ) / 2.0;
		IntegrateAdaptiveStep( a, b, h, fa, fb, f1, eps, par1, result );
		return result[0];
	}

	// local recursion method, requrires an array for parameters and locals
	private void IntegrateAdaptiveStep( double aa, double b, double h, double fa, double fb, double f1, double eps, double par1, double[] result) 
	{
		// Splits [aa, b] at the midpoint, and a1 and b1 are trapezoid areas of the two halves. An
		// interval is accepted when their sum is within eps of the parent estimate f1, or when
		// half the step falls below par1.
		double ab = aa + h / 2.0;
		double td = Evaluate( ab );				// Calculate the center of the region and its function.
		double a1 = h * ( fa + td ) / 4.0;
		double b1 = h * ( td + fb ) / 4.0;
		// par1 bounds the recursion depth when the tolerance is never met. The step is compared
		// by its magnitude, so b < a is refined the same way as a < b.
		if ( Math.Abs( f1 - ( a1 + b1 ) ) < eps || Math.Abs( h ) / 2.0 < par1 ) 
		{
			// Local tolerance met or step less than parameter, add contribution and return.
			result[0] += a1 + b1;
			return ;
		}
			
		double sh = h / 2.0;
		// Each child gets eps/1.4 rather than eps/2. After two levels eps 1e-6 becomes about
		// 5.1e-7.
		double st = eps / 1.4;
		IntegrateAdaptiveStep( aa, ab, sh, fa, td, a1, st, par1, result ); // Recursive calls for sub intervals.
		IntegrateAdaptiveStep( ab, b, sh, td, fb, b1, st, par1, result );
	}
	/// <summary>
	/// Calculation of integral using  recursive  iterpolation  method
	/// <param name="a">lower limit of integral</param>
	/// <param name="b">upper limit of integral</param>
	/// <param name="eps">tolerance for calculations</param>
	/// <returns>numerical value of integral</returns>
	/// </summary>
	public double IntegrateRomberg( double a, double b, double eps ) 
	{
		double q = 0.0;
		int n;
		double sum2;
		// s holds one row of the Romberg tableau. At most 13 passes run, and n reaches 14 after
		// the last one, so s needs 14 slots.
		double[] s = new double[14]; 
		// Initialize variables
		double h = b - a;
		s[0] = h * ( Evaluate( a ) + Evaluate( b ) ) / 2.0;
		n = 1;
		int k=1, m=1, l=1;
		double p, eps1 = eps + 1;
		// Use Richardson extrapolation with an increasing number of points to
		// evaluate the integral of f(x) from a to b.  Stop when the error estimate
		// is within eps of zero.
		while ( eps1 >= eps && n <= 13 ) 
		{
			sum2 = 0.0;
			
			for ( m = 0; m <= l - 1; m++ ) 
			{
				p = a + ( m + 0.5 ) * h;
				sum2 = sum2 + Evaluate( p );
			}

			sum2 = ( s[0] + h * sum2 ) / 2.0;
			// make another approximation to the integral of f(x) by adding the
			// midpoint sum to the trapezoid estimate of the integral.
			double temp = 1.0;
	
			// temp runs through 4, 16, 64 and so on. Each step extrapolates one column further and
			// overwrites s[k-1] with the new row's entry.
			for ( k = 1; k <= n; k++ ) 
			{
				// Make an error estimate and save the current approximation
				// to the integral.
				temp = 4 * temp;
				q = ( temp * sum2 - s[k - 1] ) / ( temp - 1.0 );
				s[k - 1] = sum2;
				sum2 = q;
			}

			// Compares the highest extrapolation with the one just below it in the same row, then
			// stores the new top value in s[n].
			eps1 = Math.Abs( q - s[n - 1] );
			n++;
			s[n - 1] = q;
			l += l;
			h /= 2.0;
		}
		return q;
	}
	/// <summary>
	/// Calculation of integral using recursive inversion approximation method
	/// <param name="a">lower limit of integral</param>
	/// <param name="b">upper limit of integral</param>
	/// <param name="eps">tolerance for calculations</param>
	/// <returns>numerical value of integral</returns>
	/// </summary>
	public double IntegrateWynnEpsilon( double a, double b, double eps ) 
	{
		double q = 0.0;
		int n;
		// x holds step sizes, halved each pass, and y holds reciprocal differences. At most 9
		// passes run, so n reaches 10 and both arrays need 10 slots.
		double[] x = new double[10];
		double[] y = new double[10];
		n = 1;
		int points = 1;
		double h = b - a;
		x[0] = h;
		double c = h * (  Evaluate( a ) + Evaluate( b ) ) / 2.0;
		double prev = c;
		y[0] = prev;
		double eps1 = 1.0 + eps;
		while ( eps1 >= eps && n <= 9 ) {
			double sum2 = 0.0;
			int k=0;
			for ( k = 0; k <= points - 1; k++ ) 
			{
				double x1 = a + ( k + 0.5 ) * h;
				sum2 = sum2 + Evaluate( x1 );
			}

			double m = ( c + h * sum2 ) / 2.0;
			n++;
			x[n - 1] = x[n - 2] / 2.0;
			q = m;
			int nxt = 0;
			int j = 2;
			while ( nxt == 0 && j <= n ) {
				double l = q - y[j - 2];
				// Adding 1 and comparing with 1 treats differences below double precision as zero,
				// which stops the chain before dividing by them.
				if ( Math.Abs( l ) + 1 == 1 ) 
					nxt = 1;
				else
					q = ( x[n - 1] - x[j - 2] ) / l; 
				j++;
			}
			
			y[n - 1] = q;
			if ( nxt != 0 ) 
				y[n - 1] = 1e35;
			q = y[n - 1];
			
			// Evaluates the continued fraction from the innermost term outward. The result is the
			// estimate extrapolated to step zero.
			j = n;
			while ( j >= 2 ) {
				q = y[j - 2] - x[j - 2] / q;
				j--;
			}
			
			eps1 = Math.Abs( q - prev );
			prev = q;
			c = m;
			h /= 2.0;
			points += points;
		}

		return q;
	}
	/// <summary>
	/// Fourier calculations of integrals by expansion over the harmonics
	/// <param name="a">lower limit of integral</param>
	/// <param name="b">upper limit of integral</param>
	/// <param name="m">2*PI/b-a</param>
	/// <param name="n">number of searching harmonics</param>
	/// <param name="anc">array of 'alpha'</param>
	/// <param name="bnc">array of 'betta'</param>
	/// <param name="c">array of coeficients for expansion (c[0]-sinus coeficient, c[1]-cosinus coeficient)</param>
	/// <returns>numerical value of integral</returns>
	/// </summary>
	public double FourierTerm( double a, double b, int m, int n, double[] anc, double[] bnc, double[] c ) 
	{
		// anc and bnc need at least n entries, and c needs at least two. The result lands in c[0],
		// and c[1] is negated before returning.
		int i, j;
		double[] coss = new double[ 4];
		double[] sinn = new double[4];
		double[] dcos = new double[4];
		double[] dsin = new double[4];

		double mb = Math.Sin( m * a );
		double me = Math.Sin( m * b );
		double cosa = Math.Cos( m * a );
		double cose = Math.Cos( m * b );

		coss[0] = mb;
		coss[1] = cosa;
		coss[2] = -mb;
		coss[3] = -cosa;
		sinn[0] = me;
		sinn[1] = cose;
		sinn[2] = -me;
		sinn[3] = -cose;
		dcos[0] = cosa;
		dcos[1] = -mb;
		dcos[2] = -cosa;
		dcos[3] = mb;
		dsin[0] = cose;
		dsin[1] = -me;
		dsin[2] = -cose;
		dsin[3] = me;
		c[0] = 0.0;
		c[1] = 0.0;
		int mk = 1;
		for ( i = 0;i <= n - 1; i++ ) 
		{
			// Reduces i modulo 4 to pick the phase of the sine/cosine cycle for this term.
			j = i;
			while ( j >= 4 ) 
				j -= 4;
			
			// mk is an int holding m to the power i+1, for example 27 when m=3 and i=2. For large
			// m or n it wraps in an unchecked context.
			mk *= m;
			c[0] += ( ( bnc[i] * sinn[j] - anc[i] * coss[j] ) / mk );
			c[1] += ( ( bnc[i] * dsin[j] - anc[i] * dcos[j] ) / mk );
		}

		c[1] = -c[1];
		return c[0];
	}
	/// <summary>
	/// Calculation of integral using adaptive 5-th order Gaussian formula.
	/// Automatically optimize number of grid.
	/// <param name="a">lower limit of integration</param>
	/// <param name="b">upper limit of integration</param>
	/// <param name="eps">tolerance for calculations</param>
	/// <returns>numerical value of integral</returns>
	/// </summary>
	public double IntegrateGaussLegendre( double a, double b, double eps ) 
	{
		double q = 0.0;
	
		// Five-point Gauss-Legendre nodes and weights on [-1, 1]. They are mapped onto each
		// subinterval [c, d].
		double[] x = new double[]{ -0.9061798459, -0.5384693101, 0.0000000000, 0.5384693101, 0.9061798459 };
		double[] w = new double[]{  0.2369268851,  0.4786286705,  0.5688888889, 0.4786286705,  0.2369268851 };

		int n = 1;
		double h = b - a;
		double hmin = Math.Abs( 1e-3 * h );
		double oldq = 1e35;
		double eps1 = eps + 1;

		// Each pass adds one subinterval. The loop also stops once h reaches 0.1% of the original
		// width, so at most about 1000 subintervals are used.
		while ( eps1 >= eps && Math.Abs( h ) > hmin ) 
		{
			q = 0.0;
			for ( int i = 1; i <= n; i++ ) 
			{
				double c = a + ( i - 1.0 ) * h;
				double d = a + i * h;
			
				double sum = 0.0;
				for ( int j = 0; j <= 4; j++ ) 
				{
					double point = ( ( d - c ) * x[j] + ( d + c ) ) / 2.0;
					sum = sum + Evaluate( point ) * w[j];
				}
				
				q = q + sum;
			}
			
			q = q * h / 2.0;
			// The change is measured relative to 1+|q|, so it acts as an absolute test when the
			// integral is near zero.
			eps1 = Math.Abs( q - oldq ) / ( 1.0 + Math.Abs( q ) );
			oldq = q;
			n++;
			h = ( b - a ) / n;
		}

		return q;
	}
	/// <summary>
	/// Calculation of integral using Gaussian 5th order formula (Laggere).
	/// No optimization
	/// <returns>numerical value of integral</returns>
	/// </summary>
	public double IntegrateLaguerre() 
	{
		// The coefficients already include the exp(x) factor, so this approximates the integral of
		// f itself over [0, infinity).
		double[] x0 = new double[] { 0.2635599, 1.4134029, 3.596426, 7.0858099, 12.6408 };
		double[] ck = new double[] { 0.6790941054, 1.638487956, 2.769426772, 4.315944, 7.10489623 };

		double q = 0.0;
		for ( int i = 0; i <= 4; i++ ) 
		{
			double x = x0[i];
			q = q + ck[i] * Evaluate( x );
		}

		return q;
	}

	/// <summary>
	/// Calculation of integral using Gaussian 5th order formula (Hermit).
	/// No optimization
	/// <returns>numerical value of integral</returns>
	/// </summary>
	public double IntegrateHermite() 
	{
		// The coefficients already include the exp(x*x) factor, so this approximates the integral
		// of f itself over the whole real line.
		double[] x0 = new double[] { -2.020182, -0.9585719, 0.0000000000, 0.9585719, 2.020182 };
		double[] ck = new double[] {  1.181469599, 0.9865791417, 0.9453089237, 0.9865791417, 1.181469599 };

		double q = 0.0;
		for ( int i = 0; i <= 4; i++ ) 
		{
			double x = x0[i];
			q = q + ck[i] * Evaluate( x );
		}

		return q;
	}
}
