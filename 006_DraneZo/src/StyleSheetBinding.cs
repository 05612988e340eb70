/*
 * Exposes Type, Media and Title of a StyleSheet as read-write string properties. Getters pass the
 * string to dvgx, and setters convert the aabt value to string before assigning it.
 */
using System;

internal sealed class StyleSheetBinding : BindingBase<StyleSheet>
{
    public StyleSheetBinding(BindingContext context) : base(context)
    {
    }

    public override string GetElementName()
    {
        return StringTable.xmu(1666233725);
    }

    public override string GetNamespaceUri()
    {
        return StringTable.xmu(1666240604);
    }

    protected override void RegisterMembers(BindingRegistry<StyleSheet>.Registrar registrar)
    {
        // The type property uses the same name key as the Range and turbulence bindings, and here
        // it is backed by StyleSheet.Type.
        registrar.dvhb(StringTable.xmu(1666505687), ValueKind.ReadWrite, new Func<StyleSheet, ResultValue>(GetStyleType), new Action<StyleSheet, ResultValue>(SetStyleType));
        registrar.dvhb(StringTable.xmu(1666646398), ValueKind.ReadWrite, new Func<StyleSheet, ResultValue>(GetMedia), new Action<StyleSheet, ResultValue>(SetMedia));
        registrar.dvhb(StringTable.xmu(1666486947), ValueKind.ReadWrite, new Func<StyleSheet, ResultValue>(GetTitle), new Action<StyleSheet, ResultValue>(SetTitle));
    }

    private ResultValue GetStyleType(StyleSheet sheet)
    {
        return dvgx(sheet.Type);
    }

    private void SetStyleType(StyleSheet sheet, ResultValue value)
    {
        // Convert.ChangeType returns null for a null value and formats other values as text, so 3
        // becomes "3". Media and Title convert the same way.
        sheet.Type = (string) Convert.ChangeType(value.aabt(), typeof(string));
    }

    private ResultValue GetMedia(StyleSheet sheet)
    {
        return dvgx(sheet.Media);
    }

    private void SetMedia(StyleSheet sheet, ResultValue value)
    {
        sheet.Media = (string) Convert.ChangeType(value.aabt(), typeof(string));
    }

    private ResultValue GetTitle(StyleSheet sheet)
    {
        return dvgx(sheet.Title);
    }

    private void SetTitle(StyleSheet sheet, ResultValue value)
    {
        sheet.Title = (string) Convert.ChangeType(value.aabt(), typeof(string));
    }
}
