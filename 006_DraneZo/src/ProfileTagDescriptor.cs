/// <summary>
/// Describes a non-inherited property in the Other category whose default is None. Its allowed
/// values come from one registry built once in the static constructor, mapping five string-table
/// keywords to First, Last, Left, Right and None. Values returns that same shared registry instance
/// on every call, so anything added to it is seen by all callers.
/// </summary>
internal sealed class ProfileTagDescriptor : ItemTypeBase
{
   [System.Runtime.CompilerServices.SpecialName]
   public override string Name()
   {
       return StringTable.GetString(1487306089);
   }
   [System.Runtime.CompilerServices.SpecialName]
   public override Category Kind()
   {
       return Category.Other;
   }
   [System.Runtime.CompilerServices.SpecialName]
   public override bool IsInherited()
   {
       return false;
   }
   public override CssValue DefaultValue()
   {
       return Items.Values.None;
   }
   public override Registry<CssValue> Values()
   {
       return ProfileTagDescriptor.allowedValues;
   }
   private static readonly Registry<CssValue> allowedValues;
   static ProfileTagDescriptor()
   {
       ProfileTagDescriptor.allowedValues = new Registry<CssValue>();
       ProfileTagDescriptor.allowedValues.Add(StringTable.GetString(1487338032), Items.Values.First);
       ProfileTagDescriptor.allowedValues.Add(StringTable.GetString(1487337985), Items.Values.Last);
       ProfileTagDescriptor.allowedValues.Add(StringTable.GetString(1487075351), Items.Values.Left);
       ProfileTagDescriptor.allowedValues.Add(StringTable.GetString(1487053719), Items.Values.Right);
       ProfileTagDescriptor.allowedValues.Add(StringTable.GetString(1487336520), Items.Values.None);
   }
}
