internal sealed partial class DataSourceHost : BaseRecord, IDescribable, ITrackable, IDisplayNamed, IRetryable, ISerializable
{
   public sealed partial class Category : EnumBase
   {
      /// <summary>
      /// Each category is a single static instance created when the class is first initialized. Its
      /// value comes from StringTable by numeric key, and later code compares against these shared
      /// instances.
      /// </summary>
      public static DataSourceHost.Category Standard = new DataSourceHost.Category(StringTable.bbaj(1814549988));

      public static DataSourceHost.Category Custom = new DataSourceHost.Category(StringTable.bbaj(1814544692));

      public static DataSourceHost.Category Legacy = new DataSourceHost.Category(StringTable.bbaj(1814544645));

      public static DataSourceHost.Category Deprecated = new DataSourceHost.Category(StringTable.bbaj(1814544658));
   }
}
