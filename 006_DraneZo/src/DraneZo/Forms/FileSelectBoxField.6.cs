/*
 * Makes a file-select field reuse the text box field's descriptor export and import, changing just
 * the exported field kind to FileSelect.
 */
#nullable disable
namespace DraneZo.Forms
{
  public sealed class FileSelectBoxField : TextBoxField
  {
    internal override FormFieldInfo ExportFieldDescriptor(
      out FieldSerializationResult serializeResult,
      ExportFieldsOptions options)
    {
      ExportFieldsOptions options1 = options;
      FormFieldInfo fieldInfo = base.ExportFieldDescriptor(out serializeResult, options1);
      // Set after the base export, so it replaces any kind the base assigned.
      fieldInfo.FieldType = new FieldKind2?(FieldKind2.FileSelect);
      return fieldInfo;
    }

    internal override FieldSerializationResult ImportFieldDescriptor(
      FormFieldInfo fieldInfo,
      FieldImportContext context)
    {
      FormFieldInfo fieldInfo1 = fieldInfo;
      FieldImportContext context1 = context;
      // Import adds no handling of its own; the base field's result is returned unchanged.
      FieldSerializationResult fieldSerializationResult = base.ImportFieldDescriptor(fieldInfo1, context1);
      return fieldSerializationResult;
    }
  }
}
