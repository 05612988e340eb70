/*
 * Holds the settings for one conversion: page setup, conversion options, message info, source and
 * output names, input files and log lines. Each has a get/set pair that assigns without
 * validation. The arrays start empty; the other fields stay null until set.
 */
using System.Security.Cryptography;
using ZalvaNo.Mpd;

internal sealed class ConversionOptions
{
    PageSetup _pageSetup;
    ConvOpts _convOpts;
    MsgInfo _msgInfo;

    string _sourceName;
    string _outputName;
    /// <summary>
    /// Empty rather than null, so the array can be enumerated before SetInputFiles; the setter
    /// stores whatever reference it is given, including null.
    /// </summary>
    string[] _inputFiles = new string[0];
    string[] _logLines = new string[0];

    public ConversionOptions()
    {

    }

#region Properties
    internal PageSetup GetPageSetup() => _pageSetup;

    internal void SetPageSetup(PageSetup set)
    {
        _pageSetup = set;
    }

    public ConvOpts GetConvOpts() => _convOpts;

    public void SetConvOpts(ConvOpts src)
    {
        _convOpts = src;
    }

    public MsgInfo GetMsgInfo() => _msgInfo;

    public void SetMsgInfo(MsgInfo src)
    {
        _msgInfo = src;
    }

    internal string GetSourceName() => _sourceName;

    internal void SetSourceName(string refPath)
    {
        _sourceName = refPath;
    }

    internal string GetOutputName() => _outputName;

    internal void SetOutputName(string refPath)
    {
        _outputName = refPath;
    }

    internal string[] GetInputFiles() => _inputFiles;

    internal void SetInputFiles(string[] vals)
    {
        _inputFiles = vals;
    }

    internal string[] GetLogLines() => _logLines;

    internal void SetLogLines(string[] vals)
    {
        _logLines = vals;
    }

#endregion
}
