/*
 * Reuses the text box export and retags the definition's kind as a file-select field; import
 * defers entirely to the base.
 */
namespace DraneZo.Forms
{
	public sealed class FileSelectBoxField : TextBoxField
	{
		internal override FieldDefinition ExportField(out FieldSerializationResult result, ExportFieldsOptions options)
		{
			FieldDefinition definition = base.ExportField(out result, options);
			// Must follow the base call, which creates the definition being retagged.
			definition.FieldType = FieldKind.FileSelectField;
			return definition;
		}
		internal override FieldSerializationResult ImportField(FieldDefinition definition, ImportFieldsOptions options)
		{
			return base.ImportField(definition, options);
		}
	}
}
