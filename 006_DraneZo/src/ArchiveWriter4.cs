/*
 * Runs a three-generation output pass for the document and writes a text log of each generation
 * into the archive. The constructor adds a ".pdf" extension when the path has none, and registers
 * a fresh NodeList5 on the document's euoi() object. WriteArchive detaches the current archive
 * from euoi() while it works and restores it at the end. Each generation builds a new
 * ReportBuilder3 that is handed the previous builder. The run stops early, with a log line, when a
 * generation's result ranks below LoadedResult.Compliant or when the second generation produces no
 * edits.
 */
#nullable enable

internal sealed class ArchiveWriter4
{
    private readonly string fileName;
    private readonly rzi document;

    public ArchiveWriter4(string path, rzi owner)
    {
        fileName = path;
        // Only a missing extension is filled in: "report" becomes "report.pdf", while "report.txt"
        // is kept as given.
        if (string.IsNullOrEmpty(global::System.IO.Path.GetExtension(fileName)))
        {
            fileName = string.Format("{0}.pdf", fileName);
        }
        document = owner;
        document.euoi().ctjw(new NodeList5());
    }

    public LoadedResult WriteArchive()
    {
        ReportBuilder3 builder;
        global::System.IO.StreamWriter writer;
        global::System.IO.Stream resultStream;
        global::System.IO.MemoryStream rewritten;
        ArchiveEntry logEntry;

        LoadedResult result;
        // The archive is parked in a local and replaced by an empty Collection2 for the whole run;
        // the outer finally puts it back even when an exception escapes.
        ArchiveBase archive = document.euoi().ctiy();
        document.euoi().ctiz(new Collection2());
        try
        {
            // For "C:\out\report.pdf" the log entry is named "1-a[report].txt".
            string logName = string.Format("1-a[{0}].txt", global::System.IO.Path.GetFileNameWithoutExtension(fileName));
            logEntry = archive.__nea3a0a0a01009782b8506884(logName);
            // A null stream from the new entry means it could not be opened; gugp() is reported in
            // the exception text.
            if (logEntry.gugq() == null)
            {
                throw new global::System.IO.IOException(string.Format("Could not create log file - {0}.", logEntry.gugp()));
            }
            writer = new global::System.IO.StreamWriter(logEntry.gugq());
            try
            {
                writer.WriteLine("1st generation..");
                writer.WriteLine();

                builder = new ReportBuilder3(fileName, document);

                rewritten = builder.BuildRewrittenText();
                // The rewritten bytes are copied into a new MemoryStream, so the second-generation
                // builder reads its own copy. The builder also receives the first builder and the
                // generation number 2.
                builder = new ReportBuilder3(new global::System.IO.MemoryStream(rewritten.ToArray()), document, builder, 2);
                builder.ApplyDocument(OutputKind.Linearized);
                result = builder.Execute();
                // CompareTo below zero means the result ranks under Compliant, so no result file
                // is written.
                if (result.CompareTo(LoadedResult.Compliant) < 0)
                {
                    writer.WriteLine("Result file is not compliant, stop processing.");
                }
                else
                {
                    builder.WriteMessages(writer);
                    string extension = global::System.IO.Path.GetExtension(fileName);
                    // For "report.pdf" the result entry becomes "2nd[report]gen.pdf"; ".pdf" is
                    // used when the extension is empty.
                    string relativePath = string.Format("2nd[{0}]gen{1}", global::System.IO.Path.GetFileNameWithoutExtension(fileName), string.IsNullOrEmpty(extension) ? ".pdf" : extension);
                    builder.ApplyEdits(rewritten, relativePath, archive);
                    // Without edits the third generation is skipped, and only a pointer to the log
                    // is written.
                    if (!builder.HasEdits())
                    {
                        writer.WriteLine();
                        writer.WriteLine("Validation of result file found issues, please check the log above.");
                    }
                    else
                    {
                        ArchiveEntry resultEntry = archive.__n6a6fc07f2824decb60dccba8(relativePath, false);
                        if (resultEntry.gugq() == null)
                        {
                            throw new global::System.IO.IOException(string.Format("Could not create log file - {0}.", resultEntry.gugp()));
                        }
                        resultStream = resultEntry.gugq();
                        try
                        {
                            // The ctjv() collection is emptied so the third generation starts
                            // without entries left over from the second.
                            document.euoi().ctjv().Clear();
                            builder = new ReportBuilder3(resultEntry.gugq(), document, builder, 3);
                            builder.ApplyDocument(OutputKind.Linearized);
                            LoadedResult finalResult = builder.Execute();
                            writer.WriteLine();
                            writer.WriteLine("3nd generation..");
                            writer.WriteLine();
                            if (finalResult.CompareTo(LoadedResult.Compliant) >= 0)
                            {
                                builder.WriteMessages(writer);
                            }
                            else
                            {
                                writer.WriteLine("The result file is not 1a-compliant, stop processing.");
                            }
                        }
                        finally
                        {
                            if (resultStream != null)
                            {
                                resultStream.Dispose();
                            }
                        }
                    }
                }
            }
            finally
            {
                ((global::System.IDisposable)writer).Dispose();
            }
        }
        finally
        {
            document.euoi().ctiz(archive);
        }
        // The value returned is the second-generation result; the third-generation outcome only
        // reaches the log.
        return result;
    }
}
