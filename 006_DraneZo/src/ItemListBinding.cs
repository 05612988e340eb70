/*
 * Binds a list of numbers to the scripting layer as two read-only counts and seven methods that
 * clear, initialise, read, insert, replace, remove and append items. Each method unpacks its
 * script arguments by position: the item is cast to Number and the index is converted to ulong. It
 * then calls the matching list operation and returns the resulting entry wrapped with the context
 * from GetContext, or null when the list returns null. Clear alone is registered through a void
 * delegate, so scripts get no result from it.
 */
using System;

internal sealed class ItemListBinding : StylePropertyGroupBase<LengthValue> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return ResourceStrings.GetString(990702865);
    }

    /// <summary>
    /// Initializes members bindings.
    /// </summary>
    protected override void AddBindings(PropertyCollectionBase<LengthValue>.PropertyRegistrar registrar) {
        registrar.AddProperty(
          ResourceStrings.GetString(990444809), ValueKind.ReadOnly,
          new PropertyGetter<LengthValue, CssValue>(GetLength), (PropertySetter<LengthValue, CssValue>)null);
        registrar.AddProperty(
          ResourceStrings.GetString(990679350), ValueKind.ReadOnly,
          new PropertyGetter<LengthValue, CssValue>(GetNumberOfItems), (PropertySetter<LengthValue, CssValue>)null);
        registrar.AddMethod(ResourceStrings.GetString(990429535), new PropertySetter<LengthValue, CssValue[]>(Clear));
        registrar.AddMethod(ResourceStrings.GetString(990679330), new MethodDelegate<LengthValue, CssValue[], CssValue>(Initialize));
        registrar.AddMethod(ResourceStrings.GetString(990679315), new MethodDelegate<LengthValue, CssValue[], CssValue>(GetItem));
        registrar.AddMethod(ResourceStrings.GetString(990679297), new MethodDelegate<LengthValue, CssValue[], CssValue>(InsertItemBefore));
        registrar.AddMethod(ResourceStrings.GetString(990679416), new MethodDelegate<LengthValue, CssValue[], CssValue>(ReplaceItem));
        registrar.AddMethod(ResourceStrings.GetString(990679402), new MethodDelegate<LengthValue, CssValue[], CssValue>(RemoveItem));
        registrar.AddMethod(ResourceStrings.GetString(990679387), new MethodDelegate<LengthValue, CssValue[], CssValue>(AppendItem));
    }

    private CssValue GetLength(LengthValue list) {
        // Length and NumberOfItems are boxed and handed to CreateValue as they are, with no null
        // check.
        return CreateValue((object)list.Length);
    }

    private CssValue GetNumberOfItems(LengthValue list) {
        return CreateValue((object)list.NumberOfItems);
    }

    private void Clear(LengthValue list, CssValue[] arguments) {
        list.Clear();
    }

    private CssValue Initialize(LengthValue list, CssValue[] arguments) {
        // Argument 0 must unwrap to a Number, otherwise the cast throws InvalidCastException. An
        // empty argument array throws IndexOutOfRangeException.
        Number item = (Number)arguments[0].Unwrap();
        FormInfo result = list.Initialize(item);
        if (result == null)
            return null;
        return CollectionWrapperFactory.Wrap(result, GetContext()).ToCssValue();
    }

    private CssValue GetItem(LengthValue list, CssValue[] arguments) {
        // If the index unwraps to a double, Convert.ChangeType rounds ties to the nearest even
        // integer, so 2.5 becomes 2 and 3.5 becomes 4. A negative number such as -1 throws
        // OverflowException, and a null argument throws InvalidCastException.
        ulong index = (ulong)Convert.ChangeType(
          arguments[0].Unwrap(),
          typeof(ulong));
        FormInfo result = list.GetItem(index);
        if (result == null)
            return null;
        return CollectionWrapperFactory.Wrap(result, GetContext()).ToCssValue();
    }

    private CssValue InsertItemBefore(LengthValue list, CssValue[] arguments) {
        Number item = (Number)arguments[0].Unwrap();
        // Here the item is argument 0 and the index is argument 1, matching the list call's
        // parameter order.
        ulong index = (ulong)Convert.ChangeType(
          arguments[1].Unwrap(),
          typeof(ulong));
        FormInfo result = list.InsertItemBefore(item, index);
        if (result == null)
            return null;
        return CollectionWrapperFactory.Wrap(result, GetContext()).ToCssValue();
    }

    private CssValue ReplaceItem(LengthValue list, CssValue[] arguments) {
        Number item = (Number)arguments[0].Unwrap();
        ulong index = (ulong)Convert.ChangeType(
          arguments[1].Unwrap(),
          typeof(ulong));
        FormInfo result = list.ReplaceItem(item, index);
        if (result == null)
            return null;
        return CollectionWrapperFactory.Wrap(result, GetContext()).ToCssValue();
    }

    private CssValue RemoveItem(LengthValue list, CssValue[] arguments) {
        ulong index = (ulong)Convert.ChangeType(
          arguments[0].Unwrap(),
          typeof(ulong));
        FormInfo result = list.RemoveItem(index);
        if (result == null)
            return null;
        return CollectionWrapperFactory.Wrap(result, GetContext()).ToCssValue();
    }

    private CssValue AppendItem(LengthValue list, CssValue[] arguments) {
        Number item = (Number)arguments[0].Unwrap();
        // AppendItem takes only the item; where the item goes is left to the list.
        FormInfo result = list.AppendItem(item);
        if (result == null)
            return null;
        return CollectionWrapperFactory.Wrap(result, GetContext()).ToCssValue();
    }
}
