/*
 * Runs one conversion driven by the current working directory. Execute calls DoMain, which reads
 * mpd.json into ConvertArgs and builds ConversionOptions from those args and the files in the
 * atts, super and inline folders. It then passes the options to PdfExporter.Export. Any exception
 * reaching Execute is appended to mpderr.log and turns into exit code 1; success gives 0.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using ZalvaNo.Mpd;

internal static class ConversionJob
{
    internal static int Execute()
    {
        try
        {
            DoMain();
            return 0;
        }
        catch (Exception ex)
        {
            LogException(ex.ToString());
            return 1;
        }
    }

    private static void DoMain()
    {
        const string argsFileName = "mpd.json";
        var configFile = GetFullPathInCwd(argsFileName);
        var args = LoadArgsFromFile(configFile);

        var options = GetConversionOptions(args);

        PdfExporter.Export(options);
    }

    private static ConversionOptions GetConversionOptions(ConvertArgs args)
    {
        // The listing is lazy, so atts is only read when AttachAtts or InlineAtts needs it, and
        // both uses share one listing.
        var attachments = new Lazy<string[]>(() =>
        {
            const string attachmentsDirName = "atts";
            return GetFilesInDirOrEmpty(GetFullPathInCwd(attachmentsDirName));
        });

        var noFiles = new string[0];

        var options = new ConversionOptions();
        options.SetPageSetup(args.PageSetup);
        options.SetConvOpts(args.ConvOpts);
        options.SetMsgInfo(args.MsgInfo);
        options.SetSourceName(GetFullPathInCwd("base"));
        options.SetOutputName(GetFullPathInCwd("out"));
        options.SetInputFiles(args.ConvOpts.AttachAtts ? attachments.Value : noFiles);
        options.SetLogLines(noFiles);

        // support adding a single supplemental attachment
        var supplementalAttachments = GetFilesInDirOrEmpty(GetFullPathInCwd("super"));
        // Only the first entry found in the super folder is appended, and a missing folder adds
        // nothing.
        if (supplementalAttachments.Length != 0)
            options.SetInputFiles(options.GetInputFiles().Append(supplementalAttachments[0]).ToArray());

        if (args.ConvOpts.InlineAtts)
        {
            // support inlining attachments
            var inlineDir = GetFullPathInCwd("inline");
            Directory.CreateDirectory(inlineDir);
            options.SetLogLines(PrepareInlineAttachments(args, attachments.Value, inlineDir));
        }

        return options;
    }

    private static string[] PrepareInlineAttachments(ConvertArgs args, string[] attachmentNames, string inlineDir)
    {
        // The query is deferred, so conversion runs when ToArray enumerates it. For example,
        // atts/a.xlsx targets inline/a.xlsx.dat, and a failed conversion yields null, which the
        // Where then drops.
        var inlinableAttachments = from f in attachmentNames
                                   let outpath = CopyToDir(f, inlineDir)
                                   where !string.IsNullOrEmpty(outpath)
                                   select TryInlineAttachment(args, f, outpath);

        return inlinableAttachments.Where(outpath => outpath != null).ToArray();
    }

    /// <summary>
    /// Unsupported formats are dropped silently, while other exceptions are logged, so one bad
    /// attachment does not abort the job.
    /// </summary>
    private static string TryInlineAttachment(ConvertArgs args, string f, string outpath)
    {
        try
        {
            InlineAttachment(args, f, outpath);
            return outpath;
        }
        catch (UnsupportedFormatException)
        {
            // attachments that cannot be converted are skipped
        }
        catch (Exception ex)
        {
            LogException(ex.ToString());
        }

        return null;
    }

    private static string CopyToDir(string file, string inlineDir)
    {
        // This only builds the target path; no file is copied here.
        return Path.Combine(inlineDir, Path.GetFileName(file)) + ".dat";
    }

    private static void InlineAttachment(ConvertArgs args, string f, string outpath)
    {
        FileConverter.Convert(args, f, outpath);
    }

    private static ConvertArgs LoadArgsFromFile(string configFile)
    {
        using (var reader = File.OpenText(configFile))
        {
            var serializer = new JsonSerializer();
            return (ConvertArgs)serializer.Deserialize(reader, typeof(ConvertArgs));
        }
    }

    private static string GetFullPathInCwd(string filename)
    {
        var dir = Directory.GetCurrentDirectory();
        return Path.Combine(dir, filename);
    }

    /// <summary>
    /// Any listing failure, such as a missing folder, gives an empty array instead of an exception.
    /// </summary>
    private static string[] GetFilesInDirOrEmpty(string dirPath)
    {
        try
        {
            return Directory.GetFiles(dirPath);
        }
        catch
        {
            return new string[0];
        }
    }

    private static void LogException(string text)
    {
        const string mpderr = "mpderr.log";
        var log = GetFullPathInCwd(mpderr);
        File.AppendAllText(log, text + Environment.NewLine, System.Text.Encoding.UTF8);
    }
}
