using System;

internal sealed class SpecialFunctions2
{
	/// <summary>
	/// Piecewise fit: each region stores 13-coefficient Horner segments back to back, so segment k
	/// starts at index 13*k in its table.
	/// </summary>
	internal static double Erf(double c)
	{
		double num = 0.0;
		double result = 0.0;
		double[] array = new double[65]
		{
			5.958930743e-11, -1.13739022964e-09, 1.466005199839e-08, -1.635035446196e-07, 1.6461004480962e-06, -1.492559551950604e-05, 0.00012055331122299264, -0.0008548326981129666, 0.005223977624823223, -0.026866170645077334,
			0.11283791670954882, -0.3761263890318375, 1.1283791670955126, 2.372510631e-11, -4.5493253732e-10, 5.90362766598e-09, -6.642090827576e-08, 6.7595634268133e-07, -6.21188515924e-06, 5.10388300970969e-05,
			-0.00037015410692956176, 0.00233307631218881, -0.012549884771821921, 0.05657061146827042, -0.21379664776456006, 0.8427007929497149, 9.49905026e-12, -1.8310229805e-10, 2.39463074e-09, -2.721444369609e-08,
			2.8045522331686e-07, -2.61830022482897e-06, 2.195455056768781e-05, -0.00016358986921372656, 0.0010705215356411031, -0.006082847181135901, 0.029869784652462584, -0.13055593046562267, 0.674933236039655, 3.82722073e-12,
			-7.421598602e-11, 9.793057408e-10, -1.126008898854e-08, 1.1775134830784e-07, -1.1199275838265e-06, 9.62023443095201e-06, -7.404402135070773e-05, 0.0005068999365414488, -0.003075530514392729, 0.016689778925531657,
			-0.08548534594781312, 0.5690907664239364, 1.55296588e-12, -3.032205868e-11, 4.0424830707e-10, -4.71135111493e-09, 5.011915876293e-08, -4.8722516178974e-07, 4.30683284629395e-06, -3.445026145385764e-05,
			0.00024879276133931664, -0.0016294094174807928, 0.009887863739323505, -0.05962426839442304, 0.49766113250947636
		};
		double[] array2 = new double[65]
		{
			-2.9734388465e-10, 2.69776334046e-09, -6.40788827665e-09, -1.6678201321e-08, -2.1854388148686e-07, 2.66246030457984e-06, 1.612722157047886e-05, -0.00025616361025506627, 0.00015380842432375364, 0.00815533022524928,
			-0.014022836638963193, -0.19746892495383023, 0.7151172032884284, -1.951073787e-11, -3.2302692214e-10, 5.22461866919e-09, 3.42940918551e-09, -3.5772874310272e-07, 1.9999935792654e-07, 2.687044575042908e-05,
			-0.00011843240273775776, -0.0008099172895603227, 0.006610629705022412, 0.009095309223548273, -0.20160072778491014, 0.5116969671872764, 3.147682272e-11, -4.8465972408e-10, 6.3675740242e-10, 3.377623323271e-08,
			-1.5451139637086e-07, -2.03340624738438e-06, 1.947204525295057e-05, 2.854147231653228e-05, -0.0010156506315220028, 0.0027118700352009566, 0.023280950354228107, -0.16725021123116876, 0.32490054966649434, 2.31936337e-11,
			-6.303206648e-11, -2.64888267434e-09, 2.050708040581e-08, 1.1371857327578e-07, -2.11211337219663e-06, 3.68797328322935e-06, 9.823686253424796e-05, -0.0006586024399045536, -0.0007528581489523087, 0.025854344242029606,
			-0.11637092784486193, 0.1826733677529661, -3.67789363e-12, 2.0876046746e-10, -1.93319027226e-09, -4.35953392472e-09, 1.8006992266137e-07, -7.8441223763969e-07, -6.75407647949153e-06, 8.428418334440096e-05,
			-0.00017604388937031816, -0.002397296114350716, 0.02064129023876023, -0.06905562880005864, 0.09084526782065479
		};
		// Erf is odd, so the result is built from |c| and its sign is restored for a negative
		// argument at the end.
		double num3 = Math.Abs(c);
		if (num3 < 2.2)
		{
			num = num3 * num3;
			// Below 2.2 the segment is chosen by the integer part of c², and the fractional part
			// is the polynomial variable. Example: |c| = 1.5 gives c² = 2.25, segment 2 (offset
			// 26) and variable 0.25. Since c² < 4.84, the segment is at most 4, and offset 52 ends
			// exactly at the last of the 65 entries.
			int num4 = (int)num;
			num -= num4;
			num4 *= 13;
			result = array[num4];
			for (int num6 = 1; num6 < 13; num6++)
			{
				result = result * num + array[num4 + num6];
			}
			// Multiplying by |c| makes the small-argument result vanish at zero.
			result *= num3;
		}
		else if (num3 < 6.9)
		{
			// From 2.2 to 6.9 the segment comes from the integer part of |c|, shifted by 2, so
			// integers 2 to 6 map to offsets 0 to 52. Example: |c| = 3.4 gives offset 13 and
			// variable 0.4.
			int num5 = (int)num3;
			num = num3 - num5;
			int num4 = 13 * (num5 - 2);
			result = array2[num4];
			for (int num6 = 1; num6 < 13; num6++)
			{
				result = result * num + array2[num4 + num6];
			}
			// Three squarings and a final square raise the fitted value p to p^16, and erf is
			// taken as 1 - p^16, so the complement 1 - erf is never negative.
			result *= result;
			result *= result;
			result *= result;
			result = 1.0 - result * result;
		}
		else
		{
			// At 6.9 and above, erf is taken as exactly 1.
			result = 1.0;
		}
		if (c < 0.0)
		{
			result = 0.0 - result;
		}
		return result;
	}

	/// <summary>
	/// The order e is used by absolute value. Orders 0 and 1 come from polynomials in (c/3.75)²
	/// below |c| = 3.75. Above that they come from a series in 3.75/|c| scaled by
	/// exp(|c|)/sqrt(|c|). Higher orders use a downward recurrence normalised by the order-0 value.
	/// </summary>
	internal static double ModifiedBesselI(double c, int e)
	{
		double result = 0.0;
		double[] array = new double[7]
		{
			1.0, 3.5156229, 3.0899424, 1.2067492, 0.2659732, 0.0360768, 0.0045813
		};
		double[] array2 = new double[7]
		{
			0.5, 0.87890594, 0.51498869, 0.15084934, 0.02658773, 0.00301532, 0.00032411
		};
		double[] array3 = new double[9]
		{
			0.39894228, 0.01328592, 0.00225319, -0.00157565, 0.00916281, -0.02057706, 0.02635537, -0.01647633, 0.00392377
		};
		double[] array4 = new double[9]
		{
			0.39894228, -0.03988024, -0.00362018, 0.00163801, -0.01031555, 0.02282967, -0.02895312, 0.01787654, -0.00420059
		};
		if (e < 0)
		{
			e = -e;
		}
		double num = Math.Abs(c);
		// The order-0 value is skipped only for order 1. For order 2 and up it is still needed as
		// the normalising factor at the end.
		if (e != 1)
		{
			if (num < 3.75)
			{
				double num2 = c / 3.75 * (c / 3.75);
				result = array[6];
				int num3 = 5;
				while (num3 >= 0)
				{
					result = result * num2 + array[num3];
					num3--;
				}
			}
			else
			{
				double num2 = 3.75 / num;
				result = array3[8];
				int num3 = 7;
				while (num3 >= 0)
				{
					result = result * num2 + array3[num3];
					num3--;
				}
				result = result * Math.Exp(num) / Math.Sqrt(num);
			}
		}
		if (e == 0)
		{
			return result;
		}
		// num9 keeps I0 for the final normalisation before result is reused for the order-1 value.
		double num9 = result;
		if (num < 3.75)
		{
			double num2 = c / 3.75 * (c / 3.75);
			result = array2[6];
			int num3 = 5;
			while (num3 >= 0)
			{
				result = result * num2 + array2[num3];
				num3--;
			}
			// The fit yields I1(|c|). Its sign is applied next, because I1 is odd.
			result *= num;
		}
		else
		{
			double num2 = 3.75 / num;
			result = array4[8];
			int num3 = 7;
			while (num3 >= 0)
			{
				result = result * num2 + array4[num3];
				num3--;
			}
			result = result * Math.Exp(num) / Math.Sqrt(num);
		}
		if (c < 0.0)
		{
			result = 0.0 - result;
		}
		if (e == 1)
		{
			return result;
		}
		// With a zero argument every order from 2 up is 0. Returning here also avoids the division
		// in 2/|c|.
		if (c == 0.0)
		{
			return 0.0;
		}
		double num4 = 2.0 / num;
		num = 0.0;
		double num5 = 1.0;
		double num6 = 0.0;
		// The start index for the downward recurrence is always even. Example: order 2 gives (2 +
		// floor(sqrt(80))) * 2 = (2 + 8) * 2 = 20.
		int num7 = e + (int)Math.Sqrt(40.0 * (double)e);
		num7 *= 2;
		int num8 = num7;
		// Runs b(j-1) = b(j+1) + j*(2/|c|)*b(j) from the start index down to 1, seeded with 1 and
		// 0. num5 holds b(j) and num6 holds b(j+1). num is reused to capture the unnormalised
		// value at index e.
		while (num8 > 0)
		{
			result = num6 + (double)num8 * num4 * num5;
			num6 = num5;
			num5 = result;
			// Rescaling all three stored values by one factor keeps their ratios, which is all the
			// final normalisation uses, while keeping them from overflowing.
			if (Math.Abs(num5) > 10000000000.0)
			{
				num *= 1E-10;
				num6 *= 1E-10;
				num5 *= 1E-10;
			}
			if (num8 == e)
			{
				num = num6;
			}
			num8--;
		}
		// num5 ends as the value at index 0, so b(e) * I0 / b(0) scales the sequence to the true
		// I0.
		result = num * num9 / num5;
		// The recurrence works on |c|. Odd orders are odd functions, so their sign follows c.
		if (c < 0.0 && e % 2 == 1)
		{
			result = 0.0 - result;
		}
		return result;
	}

	/// <summary>
	/// Orders 0 and 1 use a rational fit in c² below |c| = 8, and an amplitude-and-phase form in
	/// 8/|c| above it. Higher orders go upward from J0 and J1 when |c| exceeds the order. Otherwise
	/// they use a normalised downward recurrence.
	/// </summary>
	internal static double BesselJ(double c, int e)
	{
		double result = 0.0;
		double[] array = new double[6]
		{
			57568490574.0, -13362590354.0, 651619640.7, -11214424.18, 77392.33017, -184.9052456
		};
		double[] array2 = new double[6]
		{
			57568490411.0, 1029532985.0, 9494680.718, 59272.64853, 267.8532712, 1.0
		};
		double[] array3 = new double[6]
		{
			72362614232.0, -7895059235.0, 242396853.1, -2972611.439, 15704.4826, -30.16036606
		};
		double[] array4 = new double[6]
		{
			144725228443.0, 2300535178.0, 18583304.74, 99447.43394, 376.9991397, 1.0
		};
		double[] array5 = new double[5]
		{
			1.0, -0.001098628627, 2.734510407E-05, -2.073370639E-06, 2.093887211E-07
		};
		double[] array6 = new double[5]
		{
			-0.01562499995, 0.0001430488765, -6.911147651E-06, 7.621095161E-07, -9.34935152E-08
		};
		double[] array7 = new double[5]
		{
			1.0, 0.00183105, -3.516396496E-05, 2.457520174E-06, -2.40337019E-07
		};
		double[] array8 = new double[5]
		{
			0.04687499995, -0.0002002690873, 8.449199096E-06, -8.8228987E-07, 1.05787412E-07
		};
		double num = Math.Abs(c);
		if (e < 0)
		{
			e = -e;
		}
		if (e != 1)
		{
			if (num < 8.0)
			{
				double num2 = num * num;
				result = array[5];
				double num3 = array2[5];
				int num4 = 4;
				while (num4 >= 0)
				{
					result = result * num2 + array[num4];
					num3 = num3 * num2 + array2[num4];
					num4--;
				}
				// Numerator and denominator are evaluated together by Horner's rule over the same
				// powers of c². Each table holds its constant term first.
				result /= num3;
			}
			else
			{
				double num5 = 8.0 / num;
				double num2 = num5 * num5;
				result = array5[4];
				double num3 = array6[4];
				int num4 = 3;
				while (num4 >= 0)
				{
					result = result * num2 + array5[num4];
					num3 = num3 * num2 + array6[num4];
					num4--;
				}
				result = result * Math.Cos(num - 0.785398164) - num5 * num3 * Math.Sin(num - 0.785398164);
				result *= Math.Sqrt(0.636619772 / num);
			}
		}
		if (e == 0)
		{
			return result;
		}
		double num6 = result;
		if (num < 8.0)
		{
			double num2 = num * num;
			result = array3[5];
			double num3 = array4[5];
			int num4 = 4;
			while (num4 >= 0)
			{
				result = result * num2 + array3[num4];
				num3 = num3 * num2 + array4[num4];
				num4--;
			}
			// Multiplying by c rather than |c| gives J1 its odd sign directly.
			result = c * result / num3;
		}
		else
		{
			double num5 = 8.0 / num;
			double num2 = num5 * num5;
			result = array7[4];
			double num3 = array8[4];
			int num4 = 3;
			while (num4 >= 0)
			{
				result = result * num2 + array7[num4];
				num3 = num3 * num2 + array8[num4];
				num4--;
			}
			result = result * Math.Cos(num - 2.356194491) - num5 * num3 * Math.Sin(num - 2.356194491);
			// The factor c/|c| here likewise carries the sign of c into J1.
			result = result * c * Math.Sqrt(0.636619772 / num) / num;
		}
		if (e == 1)
		{
			return result;
		}
		double num7 = result;
		if (c == 0.0)
		{
			return 0.0;
		}
		double num8 = 2.0 / num;
		// The upward recurrence J(k+1) = k*(2/|c|)*J(k) - J(k-1) is used only when |c| is larger
		// than the order. Otherwise the downward branch below is used.
		if (num > (double)e)
		{
			// The recurrence runs on |c|, so J1, which already carries c's sign, is turned back
			// into J1(|c|). J0 is even and needs no change. The sign for odd orders is restored at
			// the end.
			if (c < 0.0)
			{
				num7 = 0.0 - num7;
			}
			for (int num4 = 1; num4 <= e - 1; num4++)
			{
				result = num8 * (double)num4 * num7 - num6;
				num6 = num7;
				num7 = result;
			}
		}
		else
		{
			// The start index for the downward recurrence is kept even. Example: order 3 gives (3
			// + floor(sqrt(120))) / 2 = 13 / 2 = 6, doubled to 12.
			int num9 = (e + (int)Math.Sqrt(40.0 * (double)e)) / 2;
			num9 *= 2;
			result = 0.0;
			double num3 = 0.0;
			num6 = 1.0;
			num7 = 0.0;
			int num4 = num9 - 1;
			// num is reused as scratch here. Each step forms b(j) = 2(j+1)/|c| * b(j+1) - b(j+2).
			// After the step, num6 holds b(j) and num7 holds b(j+1), so the order-e value is
			// captured when j + 1 equals e.
			while (num4 >= 0)
			{
				num = num8 * (double)(num4 + 1) * num6 - num7;
				num7 = num6;
				num6 = num;
				// All four running values share one rescale, so the ratio result/num3 is
				// unchanged.
				if (Math.Abs(num6) > 10000000000.0)
				{
					num6 *= 1E-10;
					num7 *= 1E-10;
					result *= 1E-10;
					num3 *= 1E-10;
				}
				// Even-index values are summed for the normalisation. The last step, j = 0, adds
				// b(0) itself.
				if ((num4 + 2) % 2 == 0)
				{
					num3 += num6;
				}
				if (num4 + 1 == e)
				{
					result = num7;
				}
				num4--;
			}
			// 2 * sum - b(0) equals b(0) plus twice the other even-index values, which is the
			// scale that makes the sequence match J. Dividing by it normalises the captured
			// order-e value.
			num3 = 2.0 * num3 - num6;
			result /= num3;
		}
		if (c < 0.0 && e % 2 == 1)
		{
			result = 0.0 - result;
		}
		return result;
	}

	/// <summary>
	/// Works on |c| and |e|, so a negative argument gives the value at |c|, and a zero argument
	/// returns a finite sentinel. Small arguments combine a rational fit with a BesselJ-times-log
	/// term. Higher orders always use the upward recurrence.
	/// </summary>
	internal static double BesselY(double c, int e)
	{
		double num = 0.0;
		double[] array = new double[6]
		{
			-2957821389.0, 7062834065.0, -512359803.6, 10879881.29, -86327.92757, 228.4622733
		};
		double[] array2 = new double[6]
		{
			40076544269.0, 745249964.8, 7189466.438, 47447.2647, 226.1030244, 1.0
		};
		double[] array3 = new double[6]
		{
			-4900604943000.0, 1275274390000.0, -51534381390.0, 734926455.1, -4237922.726, 8511.937935
		};
		double[] array4 = new double[7]
		{
			24995805700000.0, 424441966400.0, 3733650367.0, 22459040.02, 102042.605, 354.9632885,
			1.0
		};
		double[] array5 = new double[5]
		{
			1.0, -0.001098628627, 2.734510407E-05, -2.073370639E-06, 2.093887211E-07
		};
		double[] array6 = new double[5]
		{
			-0.01562499995, 0.0001430488765, -6.911147651E-06, 7.621095161E-07, -9.34935152E-08
		};
		double[] array7 = new double[5]
		{
			1.0, 0.00183105, -3.516396496E-05, 2.457520174E-06, -2.40337019E-07
		};
		double[] array8 = new double[5]
		{
			0.04687499995, -0.0002002690873, 8.449199096E-06, -8.8228987E-07, 1.05787412E-07
		};
		if (e < 0)
		{
			e = -e;
		}
		if (c < 0.0)
		{
			c = 0.0 - c;
		}
		if (c == 0.0)
		{
			return -1E+70;
		}
		if (e != 1)
		{
			if (c < 8.0)
			{
				double num2 = c * c;
				num = array[5];
				double num3 = array2[5];
				int num4 = 4;
				while (num4 >= 0)
				{
					num = num * num2 + array[num4];
					num3 = num3 * num2 + array2[num4];
					num4--;
				}
				// The rational part is combined with 0.636619772 * J0(c) * ln(c), so this branch
				// makes a BesselJ call of its own.
				num = num / num3 + 0.636619772 * BesselJ(c, 0) * Math.Log(c);
			}
			else
			{
				double num5 = 8.0 / c;
				double num2 = num5 * num5;
				num = array5[4];
				double num3 = array6[4];
				int num4 = 3;
				while (num4 >= 0)
				{
					num = num * num2 + array5[num4];
					num3 = num3 * num2 + array6[num4];
					num4--;
				}
				num = num * Math.Sin(c - 0.785398164) + num5 * num3 * Math.Cos(c - 0.785398164);
				num *= Math.Sqrt(0.636619772 / c);
			}
		}
		if (e == 0)
		{
			return num;
		}
		double num6 = num;
		if (c < 8.0)
		{
			double num2 = c * c;
			num = array3[5];
			// The denominator table has one more coefficient than the numerator. The loop
			// therefore reads array4 one index higher, and a final Horner step adds the constant
			// array4[0].
			double num3 = array4[6];
			int num4 = 4;
			while (num4 >= 0)
			{
				num = num * num2 + array3[num4];
				num3 = num3 * num2 + array4[num4 + 1];
				num4--;
			}
			num3 = num3 * num2 + array4[0];
			// Order 1 adds a J1-times-log term and a -1/c term, both scaled by 0.636619772.
			num = c * num / num3 + 0.636619772 * (BesselJ(c, 1) * Math.Log(c) - 1.0 / c);
		}
		else
		{
			double num5 = 8.0 / c;
			double num2 = num5 * num5;
			num = array7[4];
			double num3 = array8[4];
			int num4 = 3;
			while (num4 >= 0)
			{
				num = num * num2 + array7[num4];
				num3 = num3 * num2 + array8[num4];
				num4--;
			}
			num = num * Math.Sin(c - 2.356194491) + num5 * num3 * Math.Cos(c - 2.356194491);
			num *= Math.Sqrt(0.636619772 / c);
		}
		if (e == 1)
		{
			return num;
		}
		double num7 = num;
		double num8 = 2.0 / c;
		// Y(k+1) = k*(2/c)*Y(k) - Y(k-1), run from k = 1 to e-1, leaves Y(e) in num. No sign
		// correction follows, because c was made positive above.
		for (int num4 = 1; num4 <= e - 1; num4++)
		{
			num = num8 * (double)num4 * num7 - num6;
			num6 = num7;
			num7 = num;
		}
		return num;
	}

	/// <summary>
	/// Takes |c| and |e|, and a zero argument returns 1E+70. Up to c = 2 the fits use c²/4 plus a
	/// ModifiedBesselI-times-ln(c/2) term. Above 2 they use a series in 2/c scaled by
	/// exp(-c)/sqrt(c). Higher orders use the upward recurrence K(k+1) = K(k-1) + k*(2/c)*K(k).
	/// </summary>
	internal static double ModifiedBesselK(double c, int e)
	{
		double num = 0.0;
		double[] array = new double[7]
		{
			-0.57721566, 0.4227842, 0.23069756, 0.0348859, 0.00262698, 0.0001075, 7.4E-06
		};
		double[] array2 = new double[7]
		{
			1.0, 0.15443144, -0.67278579, -0.18156897, -0.01919402, -0.00110404, -4.686E-05
		};
		double[] array3 = new double[7]
		{
			1.25331414, -0.07832358, 0.02189568, -0.01062446, 0.00587872, -0.0025154, 0.00053208
		};
		double[] array4 = new double[7]
		{
			1.25331414, 0.23498619, -0.0365562, 0.01504268, -0.00780353, 0.00325614, -0.00068245
		};
		if (e < 0)
		{
			e = -e;
		}
		if (c < 0.0)
		{
			c = 0.0 - c;
		}
		if (c == 0.0)
		{
			return 1E+70;
		}
		if (e != 1)
		{
			if (c <= 2.0)
			{
				double num2 = c * c / 4.0;
				num = array[6];
				int num3 = 5;
				while (num3 >= 0)
				{
					num = num * num2 + array[num3];
					num3--;
				}
				// K0 subtracts I0(c) * ln(c/2). K1 below adds I1(c) * ln(c/2) to a fit divided by
				// c.
				num -= ModifiedBesselI(c, 0) * Math.Log(c / 2.0);
			}
			else
			{
				double num2 = 2.0 / c;
				num = array3[6];
				int num3 = 5;
				while (num3 >= 0)
				{
					num = num * num2 + array3[num3];
					num3--;
				}
				num = num * Math.Exp(0.0 - c) / Math.Sqrt(c);
			}
		}
		if (e == 0)
		{
			return num;
		}
		// num4 keeps K0 as the first seed of the recurrence.
		double num4 = num;
		if (c <= 2.0)
		{
			double num2 = c * c / 4.0;
			num = array2[6];
			int num3 = 5;
			while (num3 >= 0)
			{
				num = num * num2 + array2[num3];
				num3--;
			}
			num = num / c + ModifiedBesselI(c, 1) * Math.Log(c / 2.0);
		}
		else
		{
			double num2 = 2.0 / c;
			num = array4[6];
			int num3 = 5;
			while (num3 >= 0)
			{
				num = num * num2 + array4[num3];
				num3--;
			}
			num = num * Math.Exp(0.0 - c) / Math.Sqrt(c);
		}
		if (e == 1)
		{
			return num;
		}
		double num5 = num;
		double num6 = 2.0 / c;
		// Example: order 2 runs one step, K2 = K0 + (2/c)*K1.
		for (int num3 = 1; num3 < e; num3++)
		{
			num = num4 + (double)num3 * num6 * num5;
			num4 = num5;
			num5 = num;
		}
		return num;
	}

	/// <summary>
	/// Returns null for more than 10 characters or for any character other than '0' and '1'.
	/// Scanning from the right, num ends at the leftmost '1', so "00101" gives "101". A string of
	/// only zeros, an empty string, or one already starting with '1' leaves num at 0 and is
	/// returned unchanged.
	/// </summary>
	internal static string StripLeadingZerosBinary(string c)
	{
		if (c.Length > 10)
		{
			return null;
		}
		int num = 0;
		for (int num2 = c.Length - 1; num2 > -1; num2--)
		{
			switch (c[num2])
			{
			default:
				return null;
			case '0':
				break;
			case '1':
				num = num2;
				break;
			}
		}
		if (num <= 0)
		{
			return c;
		}
		return c.Substring(num);
	}

	/// <summary>
	/// Same scan as the binary version, accepting digits 0 to 7: "0070" becomes "70". Over-long or
	/// invalid input gives null.
	/// </summary>
	internal static string StripLeadingZerosOctal(string c)
	{
		if (c.Length > 10)
		{
			return null;
		}
		int num = 0;
		for (int num2 = c.Length - 1; num2 > -1; num2--)
		{
			char c2 = c[num2];
			if (c2 != '0')
			{
				if (c2 < '0' || c2 > '7')
				{
					return null;
				}
				num = num2;
			}
		}
		if (num <= 0)
		{
			return c;
		}
		return c.Substring(num);
	}

	/// <summary>
	/// Same scan, accepting 0 to 9 and a to f in either case: "00fF" becomes "fF", and the letters
	/// keep their case.
	/// </summary>
	internal static string StripLeadingZerosHex(string c)
	{
		if (c.Length > 10)
		{
			return null;
		}
		int num = 0;
		for (int num2 = c.Length - 1; num2 > -1; num2--)
		{
			char c2 = c[num2];
			if (c2 != '0')
			{
				if ((c2 <= '0' || c2 > '9') && ((c2 < 'a' || c2 > 'f') && (c2 < 'A' || c2 > 'F')))
				{
					return null;
				}
				num = num2;
			}
		}
		if (num <= 0)
		{
			return c;
		}
		return c.Substring(num);
	}

	/// <summary>
	/// Parses c in radix e and writes it in radix g in upper case. Ten-digit binary, octal and hex
	/// inputs whose top digit is set are read as negative, giving 10-bit, 30-bit and 40-bit ranges.
	/// </summary>
	internal static string ConvertBase(string c, int e, int g)
	{
		long num = 0L;
		if (e == 2)
		{
			if (c.Length == 10 && c[0] == '1')
			{
				// Two's complement by hand: the lower nine bits are inverted and incremented, then
				// negated. "1111111111" gives -((511 ^ 511) + 1) = -1, and "1000000000" gives -((0
				// ^ 511) + 1) = -512.
				num -= (Convert.ToInt64(c.Substring(1, 9), e) ^ 0x1FF) + 1;
			}
			else
			{
				num = Convert.ToInt64(c, e);
			}
		}
		else if (e == 8)
		{
			if (c.Length == 10 && c[0] >= '4' && c[0] <= '7')
			{
				// A 10-digit octal value starting with 4 to 7 is treated as negative (30-bit two's
				// complement), so 2^30 is subtracted from its unsigned value. For example,
				// "7777777777" gives -1.
				num = Convert.ToInt64(c, e) - 0x40000000L;
			}
			else
			{
				num = Convert.ToInt64(c, e);
			}
		}
		else if (e == 16)
		{
			if (c.Length == 10 && "89ABCDEF".IndexOf(c.ToUpper()[0]) >= 0)
			{
				// A 10-digit hex value starting with 8 to F (or f) is treated as negative (40-bit
				// two's complement), so 2^40 is subtracted from its unsigned value.
				// For example, "FFFFFFFFFF" gives -1.
				num = Convert.ToInt64(c, e) - 0x10000000000L;
			}
			else
			{
				num = Convert.ToInt64(c, e);
			}
		}
		else
		{
			// Any other radix goes straight to Convert.ToInt64, which accepts only 2, 8, 10 and 16
			// and throws for the rest.
			num = Convert.ToInt64(c, e);
		}
		// Convert.ToString likewise accepts only 2, 8, 10 and 16 as the target radix. Hex letters
		// in its output are upper-cased here.
		return Convert.ToString(num, g).ToUpper();
	}

	/// <summary>
	/// A null source, or a source outside every family, returns the number unchanged. A target
	/// outside the source's family gives NotAvailable. Within a family, the value is multiplied by
	/// the source factor and divided by the target factor.
	/// </summary>
	internal static FormulaValue2 ConvertUnits(double c, string e, string g)
	{
		// Equal units are handled first, through ValueConverter2 rather than a new NumberValue.
		if (e == g)
		{
			return ValueConverter2.ToNumberFromDouble(c);
		}
		if (e == null)
		{
			return new NumberValue(c);
		}
		if (e == "m" || e == StringTable.GetString(-301411747) || e == StringTable.GetString(-301420410) || e == StringTable.GetString(-301452304) || e == StringTable.GetString(-301452305) || e == StringTable.GetString(-301452314) || e == StringTable.GetString(-301452486) || e == StringTable.GetString(-301452496) || e == StringTable.GetString(-301452448))
		{
			if (g == StringTable.GetString(-301457268) || g == StringTable.GetString(-301411747) || g == StringTable.GetString(-301420410) || g == StringTable.GetString(-301452304) || g == StringTable.GetString(-301452305) || g == StringTable.GetString(-301452314) || g == StringTable.GetString(-301452486) || g == StringTable.GetString(-301452496) || g == StringTable.GetString(-301452448))
			{
				// Example: a source with length factor 12 and a target with factor 36 turn 3 into
				// 3 * (12 / 36) = 1.
				return new NumberValue(c * (GetLengthFactor(e) / GetLengthFactor(g)));
			}
			return ErrorValue.NotAvailable;
		}
		if (e == "C" || e == "F" || e == "K")
		{
			if (g == StringTable.GetString(-301452475) || g == StringTable.GetString(-301453123) || g == StringTable.GetString(-301453131))
			{
				// Temperatures are offset scales, so they go through Celsius instead of a ratio.
				// For example, 212 from F becomes 100 in Celsius, and 373.15 if the target is K.
				return new NumberValue(FromCelsius(ToCelsius(c, e), g));
			}
			return ErrorValue.NotAvailable;
		}
		if (e == StringTable.GetString(-301420401) || e == StringTable.GetString(-301452323) || e == StringTable.GetString(-301409078) || e == StringTable.GetString(-301452498) || e == StringTable.GetString(-301422818))
		{
			if (g == StringTable.GetString(-301452323) || g == StringTable.GetString(-301452498) || g == StringTable.GetString(-301409078) || g == StringTable.GetString(-301420401) || g == StringTable.GetString(-301422818))
			{
				// Example with time factors: a source with factor 24 and the target with factor 1
				// turn 2 into 48.
				return new NumberValue(c * GetTimeFactor(e) / GetTimeFactor(g));
			}
			return ErrorValue.NotAvailable;
		}
		if (e == "l" || e == StringTable.GetString(-301452295) || e == StringTable.GetString(-301452332) || e == StringTable.GetString(-301412079) || e == StringTable.GetString(-301452349) || e == StringTable.GetString(-301412306) || e == StringTable.GetString(-301452508) || e == StringTable.GetString(-301452526) || e == StringTable.GetString(-301452536) || e == StringTable.GetString(-301452538) || e == StringTable.GetString(-301452451) || e == StringTable.GetString(-301452471))
		{
			if (g == StringTable.GetString(-301452508) || g == StringTable.GetString(-301452526) || g == StringTable.GetString(-301452536) || g == StringTable.GetString(-301452538) || g == StringTable.GetString(-301412306) || g == StringTable.GetString(-301452295) || g == StringTable.GetString(-301452332) || g == StringTable.GetString(-301412079) || g == StringTable.GetString(-301452349) || g == StringTable.GetString(-301452451) || g == StringTable.GetString(-301452471) || g == StringTable.GetString(-301432565))
			{
				return new NumberValue(c * GetVolumeFactor(e) / GetVolumeFactor(g));
			}
			return ErrorValue.NotAvailable;
		}
		if (e == "g" || e == StringTable.GetString(-301452414) || e == StringTable.GetString(-301452420) || e == StringTable.GetString(-301452438))
		{
			if (g == StringTable.GetString(-301452420) || g == StringTable.GetString(-301452438) || g == StringTable.GetString(-301452414) || g == StringTable.GetString(-301453139))
			{
				// Mass uses the same ratio. A unit with no entry in GetMassFactor counts as factor
				// 1.
				return new NumberValue(c * GetMassFactor(e) / GetMassFactor(g));
			}
			return ErrorValue.NotAvailable;
		}
		// A source outside all five families returns the input unchanged rather than an error.
		return new NumberValue(c);
	}

	/// <summary>
	/// Factors are relative to a base of 1.0, which is also the result for any unmatched unit.
	/// </summary>
	private static double GetMassFactor(string c)
	{
		if (c == StringTable.GetString(-301452420))
		{
			return 28.349523125;
		}
		if (c == StringTable.GetString(-301452438))
		{
			return 453.59237;
		}
		if (c == StringTable.GetString(-301452414))
		{
			return 1000.0;
		}
		return 1.0;
	}

	/// <summary>
	/// Switches on length and one character only to narrow the candidates. A match still needs the
	/// full string comparison, and everything else, null included, falls through to 1.0.
	/// </summary>
	private static double GetVolumeFactor(string c)
	{
		if (c != null)
		{
			int length = c.Length;
			switch (length)
			{
			case 3:
				switch (c[1])
				{
				case 's':
					if (c == StringTable.GetString(-301452508))
					{
						return 4.928924902900179;
					}
					break;
				case 'b':
					if (c == StringTable.GetString(-301452526))
					{
						return 14.78677470870054;
					}
					break;
				case 'u':
					if (c == StringTable.GetString(-301452536))
					{
						return 236.58839533920863;
					}
					break;
				case 'a':
					if (c == StringTable.GetString(-301452538))
					{
						return 3785.412534257983;
					}
					break;
				}
				break;
			case 2:
				switch (c[0])
				{
				case 'o':
					if (c == StringTable.GetString(-301452332))
					{
						return 29.5735295625;
					}
					break;
				case 'p':
					if (c == StringTable.GetString(-301412079))
					{
						return 473.17567119968953;
					}
					break;
				case 'q':
					if (c == StringTable.GetString(-301452349))
					{
						return 946.3513423993791;
					}
					break;
				case 'l':
					if (c == StringTable.GetString(-301412306))
					{
						return 1000.0;
					}
					break;
				}
				break;
			case 5:
				switch (c[1])
				{
				case 's':
					if (c == StringTable.GetString(-301452451))
					{
						return 473.17567119968953;
					}
					break;
				case 'k':
					if (c == StringTable.GetString(-301452471))
					{
						return 568.2463916354131;
					}
					break;
				}
				break;
			case 1:
				if (c == StringTable.GetString(-301432565))
				{
					return 1000.0;
				}
				break;
			}
		}
		return 1.0;
	}

	/// <summary>
	/// Factors are expressed relative to the unit returning 1.0. An unmatched unit also gets 1.0,
	/// so it behaves as that base.
	/// </summary>
	private static double GetTimeFactor(string c)
	{
		if (c == StringTable.GetString(-301452323))
		{
			return 8766.0;
		}
		if (c == StringTable.GetString(-301452498))
		{
			return 24.0;
		}
		if (c == StringTable.GetString(-301409078))
		{
			return 1.0;
		}
		if (c == StringTable.GetString(-301420401))
		{
			return 0.016666666666666666;
		}
		if (c == StringTable.GetString(-301422818))
		{
			return 0.0002777777777777778;
		}
		return 1.0;
	}

	/// <summary>
	/// Selects on the first character only, so e must be non-empty. Any first character other than
	/// F or K is treated as Celsius.
	/// </summary>
	private static double ToCelsius(double c, string e)
	{
		switch (e[0])
		{
		case 'F':
			return (c - 32.0) * 5.0 / 9.0;
		case 'K':
			return c - 273.15;
		default:
			return c;
		case 'C':
			return c;
		}
	}

	/// <summary>
	/// Inverse of ToCelsius, also by first character: 100 becomes 373.15 for K, and 100 * 1.8 + 32
	/// = 212 for F.
	/// </summary>
	private static double FromCelsius(double c, string e)
	{
		switch (e[0])
		{
		case 'K':
			return c + 273.15;
		case 'F':
			return c * 1.8 + 32.0;
		default:
			return c;
		case 'C':
			return c;
		}
	}

	/// <summary>
	/// Uses the same length-and-character prefilter as GetVolumeFactor. ConvertUnits only uses the
	/// ratio of two factors, so only their relative sizes matter, and unmatched units get 1.0.
	/// </summary>
	private static double GetLengthFactor(string c)
	{
		if (c != null)
		{
			int length = c.Length;
			switch (length)
			{
			case 2:
				switch (c[0])
				{
				case 'k':
					if (c == StringTable.GetString(-301411747))
					{
						return 39370.07874015748;
					}
					break;
				case 'm':
					if (c == StringTable.GetString(-301420410))
					{
						return 63360.0;
					}
					break;
				case 'i':
					if (c == StringTable.GetString(-301452304))
					{
						return 1.0;
					}
					break;
				case 'f':
					if (c == StringTable.GetString(-301452305))
					{
						return 12.0;
					}
					break;
				case 'y':
					if (c == StringTable.GetString(-301452314))
					{
						return 36.0;
					}
					break;
				}
				break;
			case 3:
				switch (c[0])
				{
				case 'N':
					if (c == StringTable.GetString(-301452486))
					{
						return 72913.38583;
					}
					break;
				case 'a':
					if (c == StringTable.GetString(-301452496))
					{
						return 3.93701E-09;
					}
					break;
				}
				break;
			case 1:
				if (c == StringTable.GetString(-301457268))
				{
					return 39.37007874015748;
				}
				break;
			case 4:
				if (c == StringTable.GetString(-301452448))
				{
					return 0.013888889;
				}
				break;
			}
		}
		return 1.0;
	}
}
