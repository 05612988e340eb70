/*
 * Generates two-dimensional gradient noise from shared static tables. Initialize must run first;
 * it fills the permutation table and four channels of unit gradient vectors from a seed, and every
 * later sample reads those tables. Sample2D evaluates one octave at a point by hashing the
 * surrounding lattice corners, taking gradient dot products and blending them with a smooth curve.
 * ComputeOctaves sums several octaves at doubling frequency and halving weight, optionally summing
 * absolute values, and can snap frequencies and wrap lattice coordinates so the result tiles
 * across a given rectangle. Because the tables are static, reinitializing with a new seed changes
 * the output for every caller.
 */
using System;

internal sealed class PerlinNoise {

	private static int BSize = 256;
	private static int BMask = 255;
	private static int PerlinN = 4096;
	/// <summary>
	/// Sized 2 * BSize + 2 because Initialize mirrors the first entries into the upper half,
	/// letting Sample2D index Lattice[left + by] with both terms up to 255 without masking again.
	/// </summary>
	private static int[] Lattice = new int[BSize + BSize + 2];
	private static double[, ,] Gradient = new double[4, 514, 2];
	/// <summary>
	/// These four constants form the Park-Miller minimal standard generator: RandQ is RandM / RandA
	/// and RandR is RandM % RandA, which Schrage's method in NextSeed relies on.
	/// </summary>
	private static int RandM = int.MaxValue;
	private static int RandA = 16807;
	private static int RandQ = 127773;
	private static int RandR = 2836;
	public static int ClampSeed(int seed) {
		// Maps any seed into 1..RandM-1; for example 0 becomes 1 and -5 becomes 6, and only
		// int.MaxValue itself is lowered by the second test.
		if((seed <= 0))
			seed = (-(seed % (RandM - 1)) + 1);
		if((seed > (RandM - 1)))
			seed = (RandM - 1);
		return seed;
	}
	public static int NextSeed(int seed) {
		// Schrage's method computes RandA * seed mod RandM without overflowing int; seed 1 gives
		// 16807 * 1 - 2836 * 0 = 16807, and a non-positive intermediate is brought back into range
		// by adding RandM.
		int result = (RandA * (seed % RandQ) - RandR * (seed / RandQ));
		if((result <= 0))
			result += RandM;
		return result;
	}
	public static void Initialize(int seed) {
		int index = 0;
		int component = 0;
		int channel = 0;
		seed = ClampSeed(seed);
		for(channel = 0; channel < 4; channel++) {
			index = 0;
			for(; index < BSize; index++) {
				Lattice[index] = index;
				for(component = 0; component < 2; component++) {
					// Each component is (r % 512 - 256) / 256, a value from -1 up to 255/256, and
					// each one consumes one generator step.
					Gradient[channel, index, component] = (double)((seed = NextSeed(seed)) % (BSize + BSize) - BSize) / (double)BSize;
				}

				// Dividing both components by the length makes every gradient a unit vector, so a
				// corner's contribution is just its projected offset.
				double length = Math.Sqrt(Gradient[channel, index, 0] * Gradient[channel, index, 0] + Gradient[channel, index, 1] * Gradient[channel, index, 1]);
				Gradient[channel, index, 0] = Gradient[channel, index, 0] / length;
				Gradient[channel, index, 1] = Gradient[channel, index, 1] / length;
			}
		}

		// The shuffle starts at the last slot of the permuted range and swaps down to slot 1.
		for(index = BSize - 1; index > 0; index--) {
			channel = Lattice[index];
			Lattice[index] = Lattice[(component = ((seed = NextSeed(seed)) % BSize))];
			Lattice[component] = channel;
		}
		index = 0;
		// Copies entries 0..257 into 256..513 for the permutation and for every channel's
		// gradients, so the doubled-index lookups in Sample2D land on mirrored data.
		while (index < BSize + 2) {
			Lattice[BSize + index] = Lattice[index];
			channel = 0;
			for(; channel < 4; channel++) {
				component = 0;
				while (component < 2) {
					Gradient[channel, BSize + index, component] = Gradient[channel, index, component];
					component++;
				}
			}
			index++;
		}
	}
	private static double SCurve(double t) {
		return t * t * (3.0 - 2.0 * t);
	}
	public static double Sample2D(int channel, double[] point, ref Point4 stitch) {
		// Offsetting by PerlinN keeps coordinates above -4096 positive, so the int cast truncates
		// like a floor and rx0 stays a fraction in 0..1.
		double tx = point[0] + (double)PerlinN;
		int bx0 = (int)tx;
		int bx1 = bx0 + 1;
		double rx0 = tx - (double)((int)tx);
		double rx1 = rx0 - 1.0;
		double ty = point[1] + (double)PerlinN;
		int by0 = (int)ty;
		int by1 = by0 + 1;
		double ry0 = ty - (double)((int)ty);
		double ry1 = ry0 - 1.0;
		// When stitching, lattice indices that reach the wrap threshold are pulled back by one
		// period, so the right and bottom edges reuse the left and top corners.
		if(stitch.X > 0) {
			if(bx0 >= stitch.Z)
				bx0 -= stitch.X;
			if(bx1 >= stitch.Z)
				bx1 -= stitch.X;
			if(by0 >= stitch.Alpha)
				by0 -= stitch.Y;
			if(by1 >= stitch.Alpha)
				by1 -= stitch.Y;
		}
		// Masking maps indices into 0..255 before the two-level permutation lookup that picks a
		// pseudo-random gradient for each corner.
		bx0 &= BMask;
		bx1 &= BMask;
		by0 &= BMask;
		by1 &= BMask;
		int left = Lattice[bx0];
		int right = Lattice[bx1];
		int b00 = Lattice[left + by0];
		int b10 = Lattice[right + by0];
		int b01 = Lattice[left + by1];
		int b11 = Lattice[right + by1];
		// The curve 3t^2 - 2t^3 eases the weights near cell edges; t = 0.5 gives 0.5, and 0 and 1
		// map to themselves.
		double sx = SCurve(rx0);
		double sy = SCurve(ry0);
		// Each corner's gradient is dotted with the offset from that corner; the top pair and the
		// bottom pair are blended along x, then the two rows are blended along y.
		double u = rx0 * Gradient[channel, b00, 0] + ry0 * Gradient[channel, b00, 1];
		double v = rx1 * Gradient[channel, b10, 0] + ry0 * Gradient[channel, b10, 1];
		double a = u + sx * (v - u);
		u = rx0 * Gradient[channel, b01, 0] + ry1 * Gradient[channel, b01, 1];
		v = rx1 * Gradient[channel, b11, 0] + ry1 * Gradient[channel, b11, 1];
		double b = u + sx * (v - u);
		return a + sy * (b - a);
	}
	public static double ComputeOctaves(int channel, ref double[] point, double baseFrequencyX, double baseFrequencyY, int octaves, bool fractalSum, bool stitchTiles, double tileX, double tileY, double tileWidth, double tileHeight) {
		double[] vector;
		Point4 stitch = default(Point4);
		double sum;
		int octave;
		if(stitchTiles) {
			// Snaps the frequency to a whole number of cycles over the tile, choosing the closer
			// candidate by ratio: width 100 and frequency 0.025 give candidates 0.02 and 0.03, and
			// since 1.25 is not below 1.2 the upper 0.03 wins. When width times frequency is below
			// one, lower is 0, the ratio is infinite and upper is taken.
			if(baseFrequencyX != 0.0) {
				double lower = (double)Math.Floor(tileWidth * baseFrequencyX) / tileWidth;
				double upper = (double)Math.Ceiling(tileWidth * baseFrequencyX) / tileWidth;
				if(baseFrequencyX / lower < upper / baseFrequencyX) {
					baseFrequencyX = lower;
				}
				else {
					baseFrequencyX = upper;
				}
			}
			if(baseFrequencyY != 0.0) {
				double lower = (double)Math.Floor(tileHeight * baseFrequencyY) / tileHeight;
				double upper = (double)Math.Ceiling(tileHeight * baseFrequencyY) / tileHeight;
				if(baseFrequencyY / lower < upper / baseFrequencyY) {
					baseFrequencyY = lower;
				}
				else {
					baseFrequencyY = upper;
				}
			}
			// X and Y are the periods in lattice cells, rounded to the nearest integer; Z and
			// Alpha are the wrap thresholds in the same PerlinN-offset coordinates that Sample2D
			// uses.
			stitch.X = (int)(tileWidth * baseFrequencyX + 0.5);
			stitch.Z = (int)(tileX * baseFrequencyX + (double)PerlinN + (double)stitch.X);
			stitch.Y = (int)(tileHeight * baseFrequencyY + 0.5);
			stitch.Alpha = (int)(tileY * baseFrequencyY + (double)PerlinN + (double)stitch.Y);
		}
		sum = 0.0;
		vector = new double[2];
		vector[0] = point[0] * baseFrequencyX;
		vector[1] = point[1] * baseFrequencyY;
		double ratio = 1.0;
		// Octave n adds the sample taken at 2^n times the base frequency, divided by 2^n; the
		// non-fractal branch sums absolute values, and zero or negative octaves return 0.
		for(octave = 0; octave < octaves; octave++) {
			if(fractalSum) {
				sum += (double)(Sample2D(channel, vector, ref stitch) / ratio);
			} else {
				sum += (double)(Math.Abs(Sample2D(channel, vector, ref stitch)) / ratio);
			}
			vector[0] *= 2.0;
			vector[1] *= 2.0;
			ratio *= 2.0;
			if(stitch.X > 0) {
				stitch.X *= 2;
				// Doubling the coordinate also doubles the PerlinN offset inside the threshold, so
				// 2Z - PerlinN equals 2 * tileX * f + PerlinN + 2X, which matches the doubled
				// period.
				stitch.Z = 2 * stitch.Z - PerlinN;
				stitch.Y *= 2;
				stitch.Alpha = 2 * stitch.Alpha - PerlinN;
			}
		}
		return sum;
	}
}
