/// <summary>
/// Category's nested CategoryItem defines three fixed enumeration instances, Primary, Secondary and
/// Tertiary. Each is created once, when the type is first initialized, from the string clm.aull
/// returns for its integer key.
/// </summary>
internal sealed class Category : ElementBase, IDescribable, IAnnotatable, IMarkable
{
    public sealed class CategoryItem : EnumerationBase
    {
        public static readonly CategoryItem Primary = new CategoryItem(
            clm.aull(-530981976));

        public static readonly CategoryItem Secondary = new CategoryItem(
            clm.aull(-530982007));

        public static readonly CategoryItem Tertiary = new CategoryItem(
            clm.aull(-530982823));
    }
}
