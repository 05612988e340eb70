/// <summary>
/// Document settings subclass that groups file system access, output options and a text helper.
/// </summary>
internal sealed class ExportContext : DocumentSettingsBase
{
    private FileSystemAccess fileSystem;
    private OutputOptions outputOptions;
    private ITextHelper textHelper;
}
