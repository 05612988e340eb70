/*
 * Binds a table element to the scripting layer. It exposes five read-only properties for the
 * table's caption, head, foot, rows and bodies, nine read-write string attributes, and create and
 * delete methods for the head, foot, caption and rows. Every part getter gives null when the table
 * has no such part; otherwise it wraps the part with the context from GetContext and turns it into
 * a CSS value. Every setter converts the incoming script value to a string before assigning it.
 * Only the row methods read their arguments, each taking argument 0 as the index.
 */
using System;

internal sealed class TableBinding : StylePropertyGroupBase<TableElement> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return ResourceStrings.GetString(990678133);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementNamespace() {
        return ResourceStrings.GetString(990690106);
    }

    /// <summary>
    /// Initializes members bindings.
    /// </summary>
    protected override void AddBindings(PropertyCollectionBase<TableElement>.PropertyRegistrar registrar) {
        // The part properties have a typed null setter and ValueKind.ReadOnly, so scripts can read
        // them but cannot replace a part by assignment. Parts change only through the create,
        // delete and row methods.
        registrar.AddProperty(
          ResourceStrings.GetString(990678124), ValueKind.ReadOnly,
          new PropertyGetter<TableElement, CssValue>(GetCaption), (PropertySetter<TableElement, CssValue>)null);
        registrar.AddProperty(
          ResourceStrings.GetString(990678098), ValueKind.ReadOnly,
          new PropertyGetter<TableElement, CssValue>(GetTHead), (PropertySetter<TableElement, CssValue>)null);
        registrar.AddProperty(
          ResourceStrings.GetString(990678086), ValueKind.ReadOnly,
          new PropertyGetter<TableElement, CssValue>(GetTFoot), (PropertySetter<TableElement, CssValue>)null);
        registrar.AddProperty(
          ResourceStrings.GetString(990687613), ValueKind.ReadOnly,
          new PropertyGetter<TableElement, CssValue>(GetRows), (PropertySetter<TableElement, CssValue>)null);
        registrar.AddProperty(
          ResourceStrings.GetString(990678090), ValueKind.ReadOnly,
          new PropertyGetter<TableElement, CssValue>(GetTBodies), (PropertySetter<TableElement, CssValue>)null);
        // From here on each attribute has both a getter and a setter and is marked ReadWrite. All
        // nine store strings on the element.
        registrar.AddProperty(
          ResourceStrings.GetString(990690178), ValueKind.ReadWrite,
          new PropertyGetter<TableElement, CssValue>(GetAlign), new PropertySetter<TableElement, CssValue>(SetAlign));
        registrar.AddProperty(
          ResourceStrings.GetString(990689979), ValueKind.ReadWrite,
          new PropertyGetter<TableElement, CssValue>(GetBgColor), new PropertySetter<TableElement, CssValue>(SetBgColor));
        registrar.AddProperty(
          ResourceStrings.GetString(990505205), ValueKind.ReadWrite,
          new PropertyGetter<TableElement, CssValue>(GetBorder), new PropertySetter<TableElement, CssValue>(SetBorder));
        registrar.AddProperty(
          ResourceStrings.GetString(990678200), ValueKind.ReadWrite,
          new PropertyGetter<TableElement, CssValue>(GetCellPadding), new PropertySetter<TableElement, CssValue>(SetCellPadding));
        registrar.AddProperty(
          ResourceStrings.GetString(990678186), ValueKind.ReadWrite,
          new PropertyGetter<TableElement, CssValue>(GetCellSpacing), new PropertySetter<TableElement, CssValue>(SetCellSpacing));
        registrar.AddProperty(
          ResourceStrings.GetString(990678148), ValueKind.ReadWrite,
          new PropertyGetter<TableElement, CssValue>(GetFrame), new PropertySetter<TableElement, CssValue>(SetFrame));
        registrar.AddProperty(
          ResourceStrings.GetString(990678152), ValueKind.ReadWrite,
          new PropertyGetter<TableElement, CssValue>(GetRules), new PropertySetter<TableElement, CssValue>(SetRules));
        registrar.AddProperty(
          ResourceStrings.GetString(990678268), ValueKind.ReadWrite,
          new PropertyGetter<TableElement, CssValue>(GetSummary), new PropertySetter<TableElement, CssValue>(SetSummary));
        registrar.AddProperty(
          ResourceStrings.GetString(990438813), ValueKind.ReadWrite,
          new PropertyGetter<TableElement, CssValue>(GetWidth), new PropertySetter<TableElement, CssValue>(SetWidth));
        // The create methods use a delegate that returns a value, so the script gets back whatever
        // part the table returns. The delete methods use a void setter-shaped delegate, so they
        // return nothing.
        registrar.AddMethod(
          ResourceStrings.GetString(990678242), new MethodDelegate<TableElement, CssValue[], CssValue>(CreateTHead));
        registrar.AddMethod(
          ResourceStrings.GetString(990678236), new PropertySetter<TableElement, CssValue[]>(DeleteTHead));
        registrar.AddMethod(
          ResourceStrings.GetString(990678222), new MethodDelegate<TableElement, CssValue[], CssValue>(CreateTFoot));
        registrar.AddMethod(
          ResourceStrings.GetString(990677816), new PropertySetter<TableElement, CssValue[]>(DeleteTFoot));
        registrar.AddMethod(
          ResourceStrings.GetString(990677802), new MethodDelegate<TableElement, CssValue[], CssValue>(CreateCaption));
        registrar.AddMethod(
          ResourceStrings.GetString(990677766), new PropertySetter<TableElement, CssValue[]>(DeleteCaption));
        registrar.AddMethod(
          ResourceStrings.GetString(990677874), new MethodDelegate<TableElement, CssValue[], CssValue>(InsertRow));
        registrar.AddMethod(
          ResourceStrings.GetString(990677858), new PropertySetter<TableElement, CssValue[]>(DeleteRow));
    }

    /// <summary>
    /// A missing caption yields null for the script instead of a wrapped value. The head, foot,
    /// rows and bodies getters below repeat the same check-then-wrap steps.
    /// </summary>
    private CssValue GetCaption(TableElement table) {
        FormInfo value = table.Caption;
        if (value == null)
            return null;
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }

    private CssValue GetTHead(TableElement table) {
        FormInfo value = table.THead;
        if (value == null)
            return null;
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }

    private CssValue GetTFoot(TableElement table) {
        FormInfo value = table.TFoot;
        if (value == null)
            return null;
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }

    /// <summary>
    /// Rows and TBodies are typed as FormInfo here as well, so they go through the same wrapper
    /// factory as the single parts.
    /// </summary>
    private CssValue GetRows(TableElement table) {
        FormInfo value = table.Rows;
        if (value == null)
            return null;
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }

    private CssValue GetTBodies(TableElement table) {
        FormInfo value = table.TBodies;
        if (value == null)
            return null;
        return CollectionWrapperFactory.Wrap(value, GetContext()).ToCssValue();
    }

    /// <summary>
    /// The attribute string is handed to CreateValue unchanged; nothing is converted on the read
    /// side.
    /// </summary>
    private CssValue GetAlign(TableElement table) {
        return CreateValue(table.Align);
    }

    private void SetAlign(TableElement table, CssValue value) {
        // Convert.ChangeType uses the current culture, so a number such as 1.5 may be stored as
        // "1.5" or as "1,5" depending on the thread's culture. A null value stays null, and an
        // object that does not implement IConvertible throws InvalidCastException.
        table.Align = (string)Convert.ChangeType(value.GetValue(), typeof(string));
    }

    private CssValue GetBgColor(TableElement table) {
        return CreateValue(table.BgColor);
    }

    private void SetBgColor(TableElement table, CssValue value) {
        // The background colour text is stored as it comes out of the string conversion; this
        // setter does no colour parsing.
        table.BgColor = (string)Convert.ChangeType(value.GetValue(), typeof(string));
    }

    private CssValue GetBorder(TableElement table) {
        return CreateValue(table.Border);
    }

    private void SetBorder(TableElement table, CssValue value) {
        // Border is kept as a string too, so a script number 2 arrives as "2" rather than as an
        // integer.
        table.Border = (string)Convert.ChangeType(value.GetValue(), typeof(string));
    }

    private CssValue GetCellPadding(TableElement table) {
        return CreateValue(table.CellPadding);
    }

    private void SetCellPadding(TableElement table, CssValue value) {
        // Cell padding and cell spacing use the same conversion, so a boolean true, for example,
        // is stored as "True".
        table.CellPadding = (string)Convert.ChangeType(
          value.GetValue(), typeof(string));
    }

    private CssValue GetCellSpacing(TableElement table) {
        return CreateValue(table.CellSpacing);
    }

    private void SetCellSpacing(TableElement table, CssValue value) {
        table.CellSpacing = (string)Convert.ChangeType(
          value.GetValue(), typeof(string));
    }

    private CssValue GetFrame(TableElement table) {
        return CreateValue(table.Frame);
    }

    private void SetFrame(TableElement table, CssValue value) {
        // Frame and rules take whatever string results; this binding does not check it against any
        // set of allowed words.
        table.Frame = (string)Convert.ChangeType(value.GetValue(), typeof(string));
    }

    private CssValue GetRules(TableElement table) {
        return CreateValue(table.Rules);
    }

    private void SetRules(TableElement table, CssValue value) {
        table.Rules = (string)Convert.ChangeType(value.GetValue(), typeof(string));
    }

    private CssValue GetSummary(TableElement table) {
        return CreateValue(table.Summary);
    }

    private void SetSummary(TableElement table, CssValue value) {
        table.Summary = (string)Convert.ChangeType(value.GetValue(), typeof(string));
    }

    private CssValue GetWidth(TableElement table) {
        return CreateValue(table.Width);
    }

    private void SetWidth(TableElement table, CssValue value) {
        // A numeric width goes through the same culture-sensitive conversion, so 50 becomes "50"
        // with no unit added.
        table.Width = (string)Convert.ChangeType(value.GetValue(), typeof(string));
    }

    /// <summary>
    /// The table's CreateTHead result is passed back to the script, and a null result stays null
    /// rather than being wrapped.
    /// </summary>
    private CssValue CreateTHead(TableElement table, CssValue[] arguments) {
        FormInfo result = table.CreateTHead();
        if (result == null)
            return null;
        return CollectionWrapperFactory.Wrap(result, GetContext()).ToCssValue();
    }

    /// <summary>
    /// The arguments are ignored and nothing is returned to the script.
    /// </summary>
    private void DeleteTHead(TableElement table, CssValue[] arguments) {
        table.DeleteTHead();
    }

    private CssValue CreateTFoot(TableElement table, CssValue[] arguments) {
        FormInfo result = table.CreateTFoot();
        if (result == null)
            return null;
        return CollectionWrapperFactory.Wrap(result, GetContext()).ToCssValue();
    }

    private void DeleteTFoot(TableElement table, CssValue[] arguments) {
        table.DeleteTFoot();
    }

    private CssValue CreateCaption(TableElement table, CssValue[] arguments) {
        FormInfo result = table.CreateCaption();
        if (result == null)
            return null;
        return CollectionWrapperFactory.Wrap(result, GetContext()).ToCssValue();
    }

    private void DeleteCaption(TableElement table, CssValue[] arguments) {
        table.DeleteCaption();
    }

    private CssValue InsertRow(TableElement table, CssValue[] arguments) {
        // If the index arrives as a double, it is rounded with ties going to the nearest even
        // integer, so both 1.5 and 2.5 become 2. Values outside the int range throw
        // OverflowException. Negative values pass the conversion and reach InsertRow unchanged.
        int index = (int)Convert.ChangeType(arguments[0].Unwrap(), typeof(int));
        FormInfo result = table.InsertRow(index);
        if (result == null)
            return null;
        return CollectionWrapperFactory.Wrap(result, GetContext()).ToCssValue();
    }

    private void DeleteRow(TableElement table, CssValue[] arguments) {
        // DeleteRow uses the same index conversion as InsertRow but returns nothing to the script.
        int index = (int)Convert.ChangeType(arguments[0].Unwrap(), typeof(int));
        table.DeleteRow(index);
    }
}
