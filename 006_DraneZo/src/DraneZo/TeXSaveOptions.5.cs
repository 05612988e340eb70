/*
 * Carries save settings for TeX output: an output directory path, an optional list of allowed font
 * encodings, and a page count and output name that are filled internally.
 */
using System.Collections.Generic;

namespace DraneZo;

public class TeXSaveOptions : UnifiedSaveOptions
{
    private string _outDir;
    private IList<string> _allowedFontEncs;
    private int _pagesCount;
    private string _workingDir;

    public TeXSaveOptions()
        : base()
        => saveFormat = SaveFormat.TeX;

    public string OutDirectoryPath { get => _outDir; set=> _outDir = value; }

    /// <summary>
    /// Returns null until AddFontEncs first adds something; ClearFontEncs empties the list but
    /// keeps it.
    /// </summary>
    internal IList<string> GetFontEncodings() => _allowedFontEncs;

    /// <summary>
    /// Null or empty input is ignored. The first call copies the array as given, and later calls
    /// add only entries not already in the list, so calling AddFontEncs("T1") twice leaves one T1.
    /// </summary>
    public void AddFontEncs(params string[] fontEncs)
    {
        if (fontEncs == null || fontEncs.Length == 0)
        {
            return;
        }

        if (_allowedFontEncs == null)
        {
            _allowedFontEncs = new List<string>(fontEncs);
        }
        else
        {
            foreach (var allowedFontEnc in fontEncs)
            {
                if (!_allowedFontEncs.Contains(allowedFontEnc))
                {
                    _allowedFontEncs.Add(allowedFontEnc);
                }
            }
        }
    }

    public void ClearFontEncs()
    {
        if (_allowedFontEncs != null)
        {
            _allowedFontEncs.Clear();
        }
    }

    public int PagesCount => _pagesCount;

    internal void SetPagesCount(int pagesCount) => _pagesCount = pagesCount;

    internal string GetOutputName() => _workingDir;

    internal void SetOutputName(string workingDir) => _workingDir = workingDir;
}
