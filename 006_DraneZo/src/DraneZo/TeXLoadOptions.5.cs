/*
 * Holds settings for loading TeX input. A DocumentModel engine is set up in the constructor for
 * non-stop, quiet runs with a silent terminal; adapters hold the input, output and required-input
 * directories; other values include the job name and page size. Several public properties read and
 * write the engine settings directly instead of keeping their own fields. The renderer sets the
 * page size, and the outcome recorded through SetLoadResult is what GetLoadResult returns.
 */
using System;

namespace DraneZo;

public class TeXLoadOptions : LoadOptions
{
    private string _jobName;
    private readonly DocumentModel _engineSettings;
    private InputDirectoryAdapter _inputDirectory;
    private OutputDirectoryAdapter _outputDirectory;
    private InputDirectoryAdapter _requiredInputDirectory;
    private bool _showTerminalOutput;
    private TeXLoadResult _result;
    private System.Drawing.SizeF _size;

    public TeXLoadOptions()
    {
        loadFormat = LoadFormat.TEX;
        _engineSettings = DocumentModel.Create(SourceProvider.GetDefault());
        _engineSettings.SetInteractionMode(InteractionMode.NonStop);
        _engineSettings.SetQuiet(true);
        _engineSettings.SetTerminal(new SilentTerminal());
    }

    /// <summary>
    /// Maps each RenderStatus one to one onto TeXLoadResult; any other value becomes InvalidResult.
    /// </summary>
    internal void SetLoadResult(RenderStatus value)
    {
        switch (value)
        {
            case RenderStatus.Spotless:
                _result = TeXLoadResult.Spotless;
                break;

            case RenderStatus.ErrorMessageIssued:
                _result = TeXLoadResult.ErrorMessageIssued;
                break;

            case RenderStatus.WarningIssued:
                _result = TeXLoadResult.WarningIssued;
                break;

            case RenderStatus.FatalErrorStop:
                _result = TeXLoadResult.FatalErrorStop;
                break;

            default:
                _result = TeXLoadResult.InvalidResult;
                break;
        }
    }

    internal DocumentModel GetEngine() => _engineSettings;

    public string JobName { get => _jobName; set => _jobName = value; }

    /// <summary>
    /// Reads null until a value is assigned; each assignment wraps the given directory in a new
    /// adapter, which the internal accessor exposes as IFileSystemDirectory.
    /// </summary>
    public ITeXInputDirectory InputDirectory
    {
        get => _inputDirectory == null ? null : _inputDirectory.GetDirectory();
        set => _inputDirectory = new InputDirectoryAdapter(value);
    }

    internal IFileSystemDirectory GetInputDirectoryCore() => _inputDirectory;

    public ITeXOutputDirectory OutputDirectory
    {
        get => _outputDirectory == null ? null : _outputDirectory.GetDirectory();
        set => _outputDirectory = new OutputDirectoryAdapter(value);
    }

    internal IQueryHandle GetOutputDirectoryWrapper() => _outputDirectory;

    public ITeXInputDirectory RequiredInputDirectory
    {
        get => _requiredInputDirectory == null ? null : _requiredInputDirectory.GetDirectory();
        set => _requiredInputDirectory = new InputDirectoryAdapter(value);
    }

    internal IFileSystemDirectory GetRequiredInputCore() => _requiredInputDirectory;

    /// <summary>
    /// Repeat, SubsetFonts, DateTime, NoLigatures and RasterizeFormulas have no backing field; they
    /// forward to the engine settings, so the engine sees each change at once.
    /// </summary>
    public bool Repeat { get => _engineSettings.GetRepeat(); set => _engineSettings.SetRepeat(value); }

    public bool SubsetFonts
    {
        get => _engineSettings.GetRenderOptions().GetSubsetFonts();
        set => _engineSettings.GetRenderOptions().SetSubsetFonts(value);
    }

    public bool ShowTerminalOutput { get => _showTerminalOutput; set => _showTerminalOutput = value; }

    public DateTime DateTime { get => _engineSettings.GetDateTime(); set => _engineSettings.SetDateTime(value); }

    public bool NoLigatures
    {
        get => _engineSettings.GetNoLigatures();
        set => _engineSettings.SetNoLigatures(value);
    }

    public bool RasterizeFormulas
    {
        get => _engineSettings.GetRenderOptions().GetRasterizeFormulas();
        set => _engineSettings.GetRenderOptions().SetRasterizeFormulas(value);
    }

    /// <summary>
    /// TeXFragment fills this with the target width and height before conversion; otherwise it
    /// stays at the default empty size.
    /// </summary>
    internal System.Drawing.SizeF GetPageSize() => _size;

    internal void SetPageSize(System.Drawing.SizeF size) => _size = size;

    public TeXLoadResult GetLoadResult() => _result;
}
