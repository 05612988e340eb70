/*
 * Wraps a DateTime two ways: as a TextValueType after UnixTime.TruncateToSeconds, or as a
 * UtcTimeValue with 2049.
 */
using System;

sealed class DateFactory
{
 internal static TextValueType CreateCdaFromDate(DateTime date)
 {
  return new TextValueType(UnixTime.TruncateToSeconds(date));
 }
 internal static UtcTimeValue CreateJzgFromDate(DateTime date)
 {
  return new UtcTimeValue(date, 2049);
 }
}
