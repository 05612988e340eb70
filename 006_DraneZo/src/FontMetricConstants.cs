/*
 * Three size limits, each 85 times the one before: 7225, 614125 and 52200625. Static initializers
 * run in textual order, so BaseSize must stay first.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Numerics;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Xml.Serialization;

internal static class FontMetricConstants
{
  public static readonly long BaseSize = 7225L;
  public static readonly long LargeSize = FontMetricConstants.BaseSize * 85L;
  public static readonly long MaxSize = FontMetricConstants.LargeSize * 85L;
}
