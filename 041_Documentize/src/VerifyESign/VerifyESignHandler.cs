/*
 * Runs one verify-esign task: it resolves the task's input and output folders, reports progress
 * through status.json, verifies a PDF and records the outcome with AfterActionWriter. When no PDF
 * is present, and when verification throws, an error outcome and error status are written and the
 * method returns normally instead of rethrowing.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Documentize.Plugin.Shared;

namespace Documentize.VerifyESign;

public static class VerifyESignHandler
{
    public static async Task ExecuteAsync(string taskId, VerifyESignJobOptions opts, CancellationToken ct)
    {
        var inputDir = PluginEnvironment.TaskInputDir(taskId);
        var outputDir = PluginEnvironment.TaskOutputDir(taskId);
        Directory.CreateDirectory(outputDir);

        StatusReporter.Report(taskId, 5, "starting");

        // Only the top level is searched, and when there are several PDFs only the first one
        // returned is verified.
        var pdfs = Directory.GetFiles(inputDir, "*.pdf", SearchOption.TopDirectoryOnly);
        if (pdfs.Length == 0) { await AfterActionWriter.WriteErrorAsync(taskId, outputDir, "No PDF files found in: " + inputDir); StatusReporter.Report(taskId, 0, "error", isError: true, error: "No PDF files"); return; }

        StatusReporter.Report(taskId, 20, "verifying signatures");

        try
        {
            // The result file name, not its full path, goes into the after-action record, which
            // rebuilds the path from outputDir.
            var resultFile = await new VerifyESignService().ExecuteAsync(pdfs[0], outputDir);
            await AfterActionWriter.WriteSuccessAsync(taskId, outputDir, Path.GetFileName(resultFile));
        }
        catch (System.Exception ex)
        {
            await AfterActionWriter.WriteErrorAsync(taskId, outputDir, ex.Message);
            StatusReporter.Report(taskId, 0, "error", isError: true, error: ex.Message);
            return;
        }

        StatusReporter.Report(taskId, 100, "done", isComplete: true);
    }
}
