/// <summary>
/// Holds six static text values, each fetched from StringTable when the class is initialized;
/// nothing in this class reads or changes them afterwards.
/// </summary>
internal sealed class ConstantsHolder
{
  internal static string Text1 = StringTable.xjd(-301082292);
  internal static string Text2 = StringTable.xjd(-301080838);
  internal static string Text3 = StringTable.xjd(-301081030);
  internal static string Text4 = StringTable.xjd(-301080968);
  internal static string Text5 = StringTable.xjd(-301080644);
  internal static string Text6 = StringTable.xjd(-301080585);
}
