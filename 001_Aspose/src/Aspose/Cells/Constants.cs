/*
 * Shared constants for cell loading and formatting: numeric limits, error texts, sheet size
 * limits, currency and CJK date/time characters, boxed values and reference dates.
 * `PerformanceTypeDefault` and `MultiThreadReading` are read once from a comma-separated global
 * option string. `HasEnvironmentOption` tests whether a key appears there as a whole entry.
 */
using System;

using Aspose.Cells.Internal.Porting;


namespace Aspose.Cells
{	
	internal class Constants
	{
		#region const
		public const byte BYTE_MAX_VALUE = 0xff;
		public const ushort USHORT_MAX_VALUE = ushort.MaxValue;

		internal const double EXCEL_NONZERO = 2.2250738585072014E-308;
        internal const double EXCEL_NONDATETIME =  2958466;
        /// <summary>
        /// Integer range limits widened by a small tolerance beyond `int.MaxValue` and
        /// `int.MinValue`.
        /// </summary>
        internal const double EXCEL_INTCEILING = ((double) int.MaxValue) + 0.000005;
        internal const double EXCEL_INTFLOOR = ((double) int.MinValue) - 0.000005;

        // Excel errors
        internal const string ErrorDiv = "#DIV/0!";
        internal const string ErrorValue = "#VALUE!";
        internal const string ErrorNA = "#N/A";
        internal const string ErrorName = "#NAME?";
        internal const string ErrorNumber = "#NUM!";
        internal const string ErrorRecursive = "#Recursive Reference!";
        internal const string ErrorNull = "#NULL!";
        internal const string ErrorRef = "#REF!";


		internal const int MaxRow = 1048575;
		internal const int ChartUnit = 4000;
		internal const int MaxChartDataRow = 1000000;
		internal const int MaxColumn = 16383;
		internal const int MaxRow2003 = 65535;
		internal const int MaxColumn2003 = 255;
		internal const string MaxColumnName = "XFD";

		internal const char RMB = '￥';
		internal const char WIDEPOUND = '￡';		
		internal const char POUND = '£';
		internal const char EURO = '€';
		internal const char ILS = '₪';
		internal const char INR = '₹';
		internal const char KRW = '₩';
		internal const char THB = '฿';
		internal const char VND = '₫';
		internal const char XXX = '¤';
		internal readonly static char[] JapanG = { '平', '成' };
		internal readonly static char[] ChineseAm = { '上', '午' };
		internal readonly static char[] ChinesePm = { '下', '午' };
		internal const char ChineseYear = '年';
		internal const char ChineseMonth = '月';
		internal const char ChineseDay = '日';
		internal const char ChineseHour = '时';
		internal const char ChineseMinute = '分';
		internal const char ChineseSecond = '秒';
		internal const char ChtHour = '時';
		internal const char KorYear = '년';
		internal const char KorMonth = '월';
		internal const char KorDay = '일';
		internal const char KorHour = '시';
		internal const char KorMinute = '분';
		internal const char KorSecond = '초';

		internal readonly static double[] DoubleZero2 = { 0.0, 0.0 };
		/// <summary>
		/// Preboxed values let callers reuse one object instead of boxing again.
		/// </summary>
		internal static object True = (object) true;
		internal static object False = (object) false;
		internal static object IntZero = (object)0;
		internal static object DoubleZero = 0.0;
		internal static object DoubleOne = 1.0;
		internal static object IntNegativeOne = -1;

		internal static int PositiveFixedAnglePerDegree = 60000;
		internal static int PositiveFixedPercentage = 100000;

		internal readonly static DateTime Date19000301 = new DateTime(1900, 3, 1);
        internal readonly static DateTime Date19040101 = new DateTime(1904, 1, 1);
		internal readonly static DateTime Date18991230 = new DateTime(1899, 12, 30);
		internal readonly static DateTime Date18991231 = new DateTime(1899, 12, 31);
		/// <summary>
		/// Same value as `EXCEL_NONDATETIME`.
		/// </summary>
		internal readonly static int MaxDate1900 = 2958466;
		internal readonly static int MaxDate1904 = 2957004;

        internal readonly static DateTime DateTime1980 = new DateTime(1980, 1, 1); 


		/// <summary>
		/// Evaluated once at type initialization, so later changes to the global option are not
		/// seen.
		/// </summary>
		public readonly static MemorySetting PerformanceTypeDefault = HasEnvironmentOption(PalEnvironmentUtil.GetGlobalOption("Aspose.Cells.Options"), "MemoryPreference")
			? MemorySetting.MemoryPreference : MemorySetting.Normal;
		public readonly static bool MultiThreadReading = HasEnvironmentOption(PalEnvironmentUtil.GetGlobalOption("Aspose.Cells.Options"), "MultiThreadReading");


		public const double Sqrt1_2 = 0.70710678118654752440;

		public const double EulerGamma = 0.5772156649015328606065;


		internal static bool HasEnvironmentCellsOptions(string key)
		{
			return HasEnvironmentOption(PalEnvironmentUtil.GetGlobalOption("Aspose.Cells.Options"), key);
		}

		/// <summary>
		/// Matches `key` as a whole comma-separated entry: the full string, the first entry, the
		/// last entry or a middle entry. For `opts` "A,MemoryPreference,B" and key
		/// "MemoryPreference", the middle search finds index 2, with commas at 1 and 18, so it
		/// returns true. A bare prefix fails: key "Multi" in "MultiThreadReading" is followed by
		/// 'T', not a comma. Null `opts` gives false.
		/// </summary>
		internal static bool HasEnvironmentOption(string opts, string key)
		{
			if(opts == null) return false;
			if(opts == key) return true;
			// Equal strings were handled above, so an equal or shorter string cannot contain the
			// key plus a separator.
			if(opts.Length <= key.Length) return false;
			if(opts.StartsWith(key) && opts[key.Length] == ',')
				return true;
			if(opts.EndsWith(key) && opts[opts.Length - key.Length - 1] == ',')
				return true;

			// The search starts at 1, and the loop needs room for a following comma; first and
			// last entries were checked above.
			int index = opts.IndexOf(key, 1);
			while(index > 0 && index + key.Length < opts.Length)
			{
				if(opts[index - 1] == ',' && opts[index + key.Length] == ',')
					return true;
				index = opts.IndexOf(key, index + 1);
			}
			return false;
		}

		#endregion
	}
}
