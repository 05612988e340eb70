internal sealed partial class DocumentFormField {
    /// <summary>
    /// Editor-side form field; attached before the Words field in the constructor.
    /// </summary>
    private ZenbeMex.Fields.FormField formField;

    private ZenbeMex.Fields.Field field;

    private GalnoRas.Editor.Words.FieldManagement.IFormField editorFormField;

    /// <summary>
    /// Attaches both sides when constructed, the editor field first and then the ZenbeMex
    /// field.
    /// </summary>
    public DocumentFormField(GalnoRas.Editor.Words.FieldManagement.IFormField editorField, ZenbeMex.Fields.FormField wordsField) {
        Attach(editorField);
        Attach(wordsField);
    }
}
