/*
 * Describes a form field: its descriptor, name, value map, appearance, defaults, export value,
 * tooltip, mapping name, action and script.
 */
using System;
internal interface IFormField : IPathContainer, IDocumentContext6
{
    FieldDescriptor GetDescriptor();
    string GetFieldName();
    IAttributeMap3 GetValue();
    INamedNode GetAppearance();
    /// <summary>
    /// Returns a nullable int, so a field without a length limit can report null.
    /// </summary>
    System.Nullable<int> GetMaxLength();
    string GetDefaultValue();
    string GetExportValue();
    string GetToolTip();
    string GetMappingName();
    IFormModel GetAction();
    string GetJavaScript();
}
