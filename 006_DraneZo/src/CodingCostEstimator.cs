/// <summary>
/// Picks the cheapest of up to five pixel coding schemes by counting byte histograms over an image
/// and scoring each histogram with Metrics2.efam. SelectBestEncoding walks the rows from the second
/// one on. Pixels that pass its change test feed thirteen histograms, and summed scores give one
/// cost per scheme. It reports the winner and whether the winner's chosen histograms hold anything
/// beyond bin 0. The helpers clamp a limit by quality, score the BlendAlternateBytes value of two
/// pixels, and test whether any channel's bytes fall on both sides of 128.
/// </summary>
internal static class CodingCostEstimator
{
  /// <summary>
  /// Reads the value as unsigned 32 bits and bumps one bin per byte, with counts3 taking the top
  /// byte. For 0x01020304, bins counts3[1], counts2[2], counts1[3] and counts0[4] each rise by one.
  /// </summary>
  public static void CountRadixBytes(int value, long[] counts3, long[] counts2, long[] counts1, long[] counts0)
  {
    long num = 4294967295L & value;
    counts3[num >> 24]++;
    counts2[num >> 16 & 255L]++;
    counts1[num >> 8 & 255L]++;
    counts0[num & 255L]++;
  }

  /// <summary>
  /// Counts the top and low channel bytes, each taken relative to the middle byte modulo 256. For
  /// 0xAABBCC, highCounts[0xEF] rises (0xAA minus 0xBB) and lowCounts[0x11] rises (0xCC minus
  /// 0xBB).
  /// </summary>
  public static void CountShiftedBytes(long value, long[] highCounts, long[] lowCounts)
  {
    long middle = value >> 8;
    highCounts[(value >> 16) - middle & 255L]++;
    lowCounts[value - middle & 255L]++;
  }

  public static bool SelectBestEncoding(
    int width,
    int height,
    IIndexedValues pixels,
    bool allowPalette,
    out PaletteKind bestKind,
    out int trivial)
  {
    // Histograms 0 to 7 hold byte counts of raw pixels (even indices) and of BlendAlternateBytes
    // values (odd indices). Histograms 8 to 11 hold the middle-relative counts, and 12 holds
    // hashed pixels.
    long[][] numArray = new long[13][];
    for (int index = 0; index < numArray.Length; ++index)
      numArray[index] = new long[256];
    int previousRow = 0;
    int currentRow = width;
    // Both loops start at 1, so every counted pixel has a row above it and a pixel to its left. A
    // width or height of 1 or less counts nothing.
    for (int y = 1; y < height; ++y)
    {
      int previous = pixels[currentRow];
      for (int x = 1; x < width; ++x)
      {
        int pixel = pixels[currentRow + x];
        int diff = BitPairTables.BlendAlternateBytes(pixel, previous);
        // A pixel counts only if its BlendAlternateBytes value against the last counted pixel in
        // the row is nonzero and it differs from the pixel directly above. previous moves only
        // when a pixel counts.
        if (diff != 0 && pixel != pixels[previousRow + x])
        {
          previous = pixel;
          CodingCostEstimator.CountRadixBytes(pixel, numArray[0], numArray[4], numArray[2], numArray[6]);
          CodingCostEstimator.CountRadixBytes(diff, numArray[1], numArray[5], numArray[3], numArray[7]);
          CodingCostEstimator.CountShiftedBytes(pixel, numArray[8], numArray[10]);
          CodingCostEstimator.CountShiftedBytes(diff, numArray[9], numArray[11]);
          // This multiplicative hash, masked to 8 bits after the shift, selects one of histogram
          // 12's 256 bins.
          int hash = (pixel + (pixel >> 19)) * 969276327 >> 24;
          ++numArray[12][hash & 255];
        }
      }
      previousRow = currentRow;
      currentRow += width;
    }
    double[] entropies = new double[13];
    double[] costs = new double[5];
    int lastKind = allowPalette ? 4 : 3;
    // Seeds bin 0 of every odd-numbered histogram with one count, so none of them is empty even
    // when no pixel was counted.
    ++numArray[9][0];
    ++numArray[11][0];
    ++numArray[5][0];
    ++numArray[3][0];
    ++numArray[7][0];
    ++numArray[1][0];
    for (int index = 0; index < 13; ++index)
    {
      int unused;
      entropies[index] = Metrics2.efam(numArray[index], 256, out unused);
    }
    // Cost 0 scores raw pixel bytes and cost 1 scores derived-value bytes. Costs 2 and 3 swap
    // their top and low bytes for the middle-relative histograms. Cost 4 is the hash score minus
    // one.
    costs[0] = entropies[0] + entropies[4] + entropies[2] + entropies[6];
    costs[1] = entropies[1] + entropies[5] + entropies[3] + entropies[7];
    costs[2] = entropies[0] + entropies[8] + entropies[2] + entropies[10];
    costs[3] = entropies[1] + entropies[9] + entropies[3] + entropies[11];
    costs[4] = entropies[12] - 1.0;
    int best = 0;
    // The strict comparison keeps the lower kind on ties. Kind 4 competes only when allowPalette
    // is true.
    for (int kind = 1; kind <= lastKind; ++kind)
    {
      if (costs[best] > costs[kind])
        best = kind;
    }
    bestKind = (PaletteKind) best;
    trivial = 1;
    // These are the two histograms per kind that decide trivial. Kind 4 reuses kind 0's pair.
    byte[][] pairs = new byte[5][]
    {
      new byte[2]{ (byte) 4, (byte) 6 },
      new byte[2]{ (byte) 5, (byte) 7 },
      new byte[2]{ (byte) 8, (byte) 10 },
      new byte[2]{ (byte) 9, (byte) 11 },
      new byte[2]{ (byte) 4, (byte) 6 }
    };
    long[] first = numArray[pairs[best][0]];
    long[] second = numArray[pairs[best][1]];
    // trivial stays 1 only when both chosen histograms have every count in bin 0.
    for (int index = 1; index < 256; ++index)
    {
      if ((first[index] | second[index]) != 0L)
      {
        trivial = 0;
        break;
      }
    }
    return true;
  }

  public static int ClampLimit(int quality, int limit)
  {
    // Quality below 4 caps the limit at 6, quality 4 caps it at 5, and quality above 4 caps it at
    // 4. For example, quality 2 with limit 9 gives 6, and with limit 3 gives 3.
    int max = quality < 4 ? 6 : (quality > 4 ? 4 : 5);
    return limit <= max ? limit : max;
  }

  public static int WeightedCost(int first, int second)
  {
    int value = BitPairTables.BlendAlternateBytes(first, second);
    // Weights the distances of the three lower bytes by 9 and adds the top byte's distance once. A
    // low byte of 250 contributes 6 times 9.
    return (CodingCostEstimator.ByteDistance(value & (int) byte.MaxValue) + CodingCostEstimator.ByteDistance(value >> 8 & (int) byte.MaxValue) + CodingCostEstimator.ByteDistance(value >> 16 & (int) byte.MaxValue)) * 9 + CodingCostEstimator.ByteDistance(value >> 24 & (int) byte.MaxValue);
  }

  public static bool HasOverlappingBits(int[] values, int count)
  {
    // Each nonzero channel byte sets that channel's lower flag if below 128, otherwise its upper
    // flag. The flag pairs sit at bits 0/1, 3/4 and 6/7, and the first value is compared with 0.
    int previous = 0;
    byte flags = 0;
    for (int index = 0; index < count; ++index)
    {
      int diff = BitPairTables.BlendAlternateBytes(values[index], previous);
      byte high = (byte) (diff >> 16);
      byte middle = (byte) (diff >> 8);
      byte low = (byte) diff;
      if (high != (byte) 0)
        flags |= high < (byte) 128 ? (byte) 1 : (byte) 2;
      if (middle != (byte) 0)
        flags |= middle < (byte) 128 ? (byte) 8 : (byte) 16;
      if (low != (byte) 0)
        flags |= low < (byte) 128 ? (byte) 64 : (byte) 128;
      previous = values[index];
    }
    // The result is nonzero only when some channel has both of its flags set. The unused bits 2
    // and 5 keep neighbouring channels from pairing, and a count of 0 returns false.
    return ((int) flags & (int) flags << 1) != 0;
  }

  /// <summary>
  /// Gives the distance from zero modulo 256, so 255 counts as 1 and 128 counts as 128.
  /// </summary>
  private static int ByteDistance(int value)
  {
    if (value > 128)
      return 256 - value;
    return value;
  }
}
