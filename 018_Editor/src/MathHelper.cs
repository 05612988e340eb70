using System;

/// <summary>
/// Provides a math operations on floating point types taking into
/// account precision errors.
/// </summary>
internal static class MathHelper
{
  /// <summary>
  /// Determines whether the first value is equal to the
  /// second value.
  /// </summary>
  /// <param name="first">
  /// The first float value.
  /// </param>
  /// <param name="second">
  /// The second float value.
  /// </param>
  /// <returns>
  /// True if equal. Otherwise, false.
  /// </returns>
  internal static bool AreClose(float first, float second)
  {
    // A fixed absolute tolerance of 1e-05, so 1.000001f and 1.000009f count as equal while 1.0f
    // and 1.0001f do not.
    return Math.Abs(first - second) < 1e-05f;
  }

  /// <summary>
  /// Determines whether the first value is not equal to the
  /// second value.
  /// </summary>
  /// <param name="first">
  /// The first float value.
  /// </param>
  /// <param name="second">
  /// The second float value.
  /// </param>
  /// <returns>
  /// True if not equal. Otherwise, false.
  /// </returns>
  internal static bool AreNotClose(float first, float second)
  {
    // Strictly greater, so a difference of exactly the tolerance is neither close nor not close.
    return Math.Abs(first - second) > 1e-05f;
  }

  /// <summary>
  /// Determines whether the first value is equal to the
  /// second value.
  /// </summary>
  /// <param name="first">
  /// The first float value.
  /// </param>
  /// <param name="second">
  /// The second float value.
  /// </param>
  /// <returns>
  /// True if equal. Otherwise, false.
  /// </returns>
  internal static bool AreClose(double first, double second)
  {
    return Math.Abs(first - second) < 1e-05;
  }

  /// <summary>
  /// Determines whether the first value is not equal to the
  /// second value.
  /// </summary>
  /// <param name="first">
  /// The first float value.
  /// </param>
  /// <param name="second">
  /// The second float value.
  /// </param>
  /// <returns>
  /// True if not equal. Otherwise, false.
  /// </returns>
  internal static bool AreNotClose(double first, double second)
  {
    // Same 1e-05 tolerance as AreClose(double, double), written through IsDifferent.
    return IsDifferent(first, second, 1e-05);
  }

  /// <summary>
  /// Determines whether the first value is not equal to the
  /// second value for a custom epsilon.
  /// </summary>
  /// <param name="first">
  /// The first float value.
  /// </param>
  /// <param name="second">
  /// The second float value.
  /// </param>
  /// <param name="customEpsilon">
  /// The epsilon to use.
  /// </param>
  /// <returns>
  /// True if not equal. Otherwise, false.
  /// </returns>
  internal static bool IsDifferent(double first, double second, double customEpsilon)
  {
    // NaN on either side makes every comparison false, so NaN is never reported as different.
    return Math.Abs(first - second) > customEpsilon;
  }

  /// <summary>
  /// Determines whether the specified value
  /// is zero.
  /// </summary>
  /// <param name="value">
  /// The floating value.
  /// </param>
  /// <returns>
  /// True for zero. Otherwise, false.
  /// </returns>
  internal static bool IsZero(double value)
  {
    // NaN and infinities are excluded first, so IsNotZero returns true for them.
    return !Double.IsNaN(value) && !Double.IsInfinity(value) && Math.Abs(value) < 1e-05;
  }

  /// <summary>
  /// Determines if the specified value is not zero.
  /// </summary>
  /// <param name="value">
  /// The floating value.
  /// </param>
  /// <returns>
  /// True for not zero. Otherwise, false.
  /// </returns>
  internal static bool IsNotZero(double value)
  {
    return !IsZero(value);
  }

  /// <summary>
  /// Determines whether the specified value
  /// is zero.
  /// </summary>
  /// <param name="value">
  /// The floating value.
  /// </param>
  /// <returns>
  /// True for zero. Otherwise, false.
  /// </returns>
  internal static bool IsZero(float value)
  {
    return !Single.IsNaN(value) && !Single.IsInfinity(value) && Math.Abs(value) < 1e-05f;
  }

  /// <summary>
  /// Determines if the specified value is not zero.
  /// </summary>
  /// <param name="value">
  /// The floating value.
  /// </param>
  /// <returns>
  /// True for not zero. Otherwise, false.
  /// </returns>
  internal static bool IsNotZero(float value)
  {
    return !IsZero(value);
  }

  /// <summary>
  /// Determines whether the first value is between second and
  /// third values (inclusive).
  /// </summary>
  /// <param name="first">
  /// The value to check.
  /// </param>
  /// <param name="second">
  /// The lower bound.
  /// </param>
  /// <param name="third">
  /// The upper bound.
  /// </param>
  /// <returns>
  /// True if is between. Otherwise, false.
  /// </returns>
  internal static bool IsInRange(int first, int second, int third)
  {
    // Both bounds are inclusive; when second is greater than third the result is always false.
    return first >= second && first <= third;
  }

  /// <summary>
  /// Performs a naive linear search to find if a specified
  /// subset appearing in a set.
  /// </summary>
  /// <param name="input">
  /// The input source data.
  /// </param>
  /// <param name="searchFor">
  /// The series of bytes.
  /// </param>
  /// <param name="startIndex">
  /// The starting position.
  /// </param>
  /// <returns>
  /// The first index or -1 if not found.
  /// </returns>
  internal static int IndexOfSequence(byte[] input, byte[] searchFor, int startIndex)
  {
    // Empty or null input and pattern throw instead of returning -1, and startIndex must fall
    // inside input.
    if (CollectionHelpers.IsEmpty<byte>(input))
    {
      throw new ArgumentException(StringResolver.GetString(-1069188621), StringResolver.GetString(-1069188695));
    }

    if (CollectionHelpers.IsEmpty<byte>(searchFor))
    {
      throw new ArgumentException(StringResolver.GetString(-1069188698), StringResolver.GetString(-1069188781));
    }

    if (startIndex < 0)
    {
      throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069188760), startIndex, StringResolver.GetString(-1069188763));
    }

    if (startIndex >= input.Length)
    {
      throw new ArgumentOutOfRangeException(StringResolver.GetString(-1069188840), startIndex, StringResolver.GetString(-1069188843));
    }

    for (int i = startIndex; i < input.Length; i++) {
      byte b = input[i];
      byte currentSeek = searchFor[0];
      if (b == currentSeek)
      {
        if (searchFor.Length == 1)
        {
          return i;
        }

        bool s = false;
        int l = 0;
        // Stops at the end of input as well as the pattern; l counts matched bytes after the first
        // one.
        for (int j = i + 1, u = 1; j < input.Length && u < searchFor.Length; j++, u++) {
          byte inputData = input[j];
          byte searchData = searchFor[u];
          if (inputData != searchData)
          {
            s = true;
            break;
          }

          
          l++;
        }

        // l + 1 equal to the pattern length means the whole pattern fit, so a match cut off by the
        // end of input fails here.
        if (!s && l + 1 == searchFor.Length)
        {
          return i;
        }

      }
    }

    return -1;
  }
}
