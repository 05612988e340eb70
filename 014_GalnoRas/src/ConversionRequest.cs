/*
 * Carries one conversion request: source path and type, a page range, the convert options, the
 * target type taken from those options, and a ComposerFactory. Values are stored only through the
 * constructor's private setters and read back through public getters.
 */
using System;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.FileTypes;

internal sealed class ConversionRequest
{
    private string filePath;
    private FileType sourceFileType;
    private int minPages;
    private int maxPages;
    private ConvertOptions convertOptions;
    private FileType destinationFileType;
    private ComposerFactory outputProvider;

    /// <summary>
    /// A null or empty path throws ArgumentException before anything is stored. A null
    /// convertOptions throws NullReferenceException when Format is read. Both page bounds default
    /// to 0.
    /// </summary>
    internal ConversionRequest(string filePath, FileType sourceFileType, ConvertOptions convertOptions, ComposerFactory outputProvider, int minPages = 0, int maxPages = 0)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            throw new ArgumentException("filePath connot be null or empty", "filePath");
        }

        SetSourcePath(filePath);
        SetFileType(sourceFileType);
        SetPageIndex(minPages);
        SetPageCount(maxPages);
        SetConvertOptions(convertOptions);
        // The target type is read from the options once, here.
        SetTargetFileType(convertOptions.Format);
        SetContext(outputProvider);
    }

    public string GetSourcePath() => filePath;
    private void SetSourcePath(string value) => filePath = value;
    public FileType GetFileType() => sourceFileType;
    private void SetFileType(FileType value) => sourceFileType = value;
    public int GetPageIndex() => minPages;
    private void SetPageIndex(int value) => minPages = value;
    public int GetPageCount() => maxPages;
    private void SetPageCount(int value) => maxPages = value;
    public ConvertOptions GetConvertOptions() => convertOptions;
    private void SetConvertOptions(ConvertOptions value) => convertOptions = value;
    public FileType GetTargetFileType() => destinationFileType;
    private void SetTargetFileType(FileType value) => destinationFileType = value;
    public ComposerFactory GetContext() => outputProvider;
    private void SetContext(ComposerFactory value) => outputProvider = value;
}
