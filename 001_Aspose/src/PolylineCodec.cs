/*
 * Encodes a sequence of 2D coordinates as compact text and decodes it back. Each value is scaled
 * by 100000 and rounded, stored as a difference from the previous point, and zigzag-mapped to a
 * non-negative number. The two results are then merged into one number with the Cantor pairing
 * formula and written as base-32 digits from the alphabet, with 32 added to every digit except the
 * last.
 */
using System;
using System.Collections;
using System.Text;

internal sealed class PolylineCodec
{
	private static readonly string Alphabet = StringTable.Get(-301182732);

	public static string EncodeCoordinates(double[][] points)
	{
		long previousX = 0L;
		long previousY = 0L;
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < points.Length; i++)
		{
			long x = (long)Math.Round(points[i][0] * 100000.0);
			long y = (long)Math.Round(points[i][1] * 100000.0);
			long deltaX = x - previousX;
			long deltaY = y - previousY;
			previousX = x;
			previousY = y;
			// Zigzag mapping: 1 becomes 2 and -1 becomes 1, so small negatives stay small.
			deltaX = (deltaX << 1) ^ (deltaX >> 31);
			deltaY = (deltaY << 1) ^ (deltaY >> 31);
			// Example: first point (0.00001, 0) gives deltas 1 and 0, zigzag 2 and 0, and pair
			// (2)(3)/2 + 2 = 5, written as one digit.
			long pair = (deltaX + deltaY) * (deltaX + deltaY + 1) / 2 + deltaX;
			// A pair of zero still writes one character, so a point equal to the previous one
			// is kept in the output.
			do
			{
				int digit = (int)(pair & 0x1F);
				pair = (pair - digit) / 32;
				if (pair > 0)
				{
					digit += 32;
				}
				stringBuilder.Append(Alphabet[digit]);
			}
			while (pair > 0);
		}
		return stringBuilder.ToString();
	}

	public static ArrayList DecodeCoordinates(string text)
	{
		ArrayList points = new ArrayList();
		int index = 0;
		int y = 0;
		int x = 0;
		while (index < text.Length)
		{
			long pair = 0L;
			int shift = 0;
			int digit;
			do
			{
				if (index >= text.Length)
				{
					// Returns null for truncated input (a continuation digit at the end) and for
					// any character outside the alphabet.
					return null;
				}
				digit = Alphabet.IndexOf(text[index++]);
				if (digit == -1)
				{
					return null;
				}
				pair |= (long)(digit & 0x1F) << shift;
				shift += 5;
			}
			while (digit >= 32);
			// Inverts the pairing: for pair 5, the sum is floor((sqrt(45) - 1) / 2) = 2;
			// subtracting 3 leaves 2 for x and 0 for y, which unzigzag to 1 and 0.
			int sum = (int)((Math.Sqrt(8 * pair + 5) - 1.0) / 2.0);
			pair -= sum * (sum + 1L) / 2;
			int deltaX = (int)pair;
			int deltaY = sum - deltaX;
			deltaY = (deltaY >> 1) ^ -(deltaY & 1);
			deltaX = (deltaX >> 1) ^ -(deltaX & 1);
			y += deltaY;
			x += deltaX;
			// Coordinates build up as running sums and are scaled back by 1e-5.
			points.Add(new GPSPoint((double)x * 1E-05, (double)y * 1E-05));
		}
		return points;
	}
}
