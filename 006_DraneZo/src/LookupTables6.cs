/// <summary>
/// Groups a short table, an int table and their row, column and stride sizes. The constructor is
/// private, so instances can only be created inside this class, such as the static Default,
/// Alternate and Fallback entries. The instance fields are not readonly, so any code in the
/// assembly can still change them.
/// </summary>
internal sealed class LookupTables6
   {
      internal static readonly short[] PrimaryShorts;

      internal static readonly short[] SecondaryShorts;

      internal static readonly LookupTables6 Default;

      internal static readonly LookupTables6 Alternate;

      internal static readonly LookupTables6 Fallback;

      internal short[] Shorts;

      internal int[] Ints;

      internal int Rows;

      internal int Columns;

      internal int Stride;

      private LookupTables6(short[] shorts, int[] ints, int rows, int columns, int stride)
      {
         Shorts = shorts;
         Ints = ints;
         Rows = rows;
         Columns = columns;
         Stride = stride;
      }
   }
