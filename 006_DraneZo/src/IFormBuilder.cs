/// <summary>
/// Builds a FormData from a LocaleRef, a source string or a stream, returning a BuildResult over
/// FieldKind and FormData.
/// </summary>
[ComponentVersion(AttributeTarget.Secondary)]
internal interface IFormBuilder
{
    BuildResult<FormModel.FieldKind, FormData> Build(FormData data, LocaleRef locale);
    BuildResult<FormModel.FieldKind, FormData> Build(FormData data, string source);
    BuildResult<FormModel.FieldKind, FormData> Build(FormData data, System.IO.Stream stream);
}
