internal sealed partial class OrderCatalog : ModelBase, IPaperCatalog, ISizeProvider, IPrintable, IPageFormat, ILocalizable
{
    public sealed partial class Order : NamedItem
    {
        /// <summary>
        /// Three shared orders named by looked-up text; the fields are not readonly, so any code
        /// with access can replace them.
        /// </summary>
        public static Order Option1 = new Order(StringLookup.Get(-1128112203)), 
                          Option2 = new Order(StringLookup.Get(-1128112552)), 
                          Option3 = new Order(StringLookup.Get(-1128123543));
    }
}
