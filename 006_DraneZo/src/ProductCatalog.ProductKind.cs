internal sealed partial class ProductCatalog : EntityBase, IIdentifiable, Described, ISerializable, IDisposableResource, Cloneable {
    public sealed partial class ProductKind : AttributedEntry {
        /// <summary>
        /// Four shared product kinds, Basic through Enterprise, each named from its own resolver id
        /// and created in declaration order when the type initializes.
        /// </summary>
        public static ProductCatalog.ProductKind Basic = new ProductCatalog.ProductKind(StringResolver.Get(-1442512275));
        public static ProductCatalog.ProductKind Plus = new ProductCatalog.ProductKind(StringResolver.Get(-1442512310));
        public static ProductCatalog.ProductKind Pro = new ProductCatalog.ProductKind(StringResolver.Get(-1442511957));
        public static ProductCatalog.ProductKind Enterprise = new ProductCatalog.ProductKind(StringResolver.Get(-1442511999));
    }
}
