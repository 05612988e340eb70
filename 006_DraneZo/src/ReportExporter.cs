/// <summary>
/// Processes a named file and writes a text report through the settings' resource source. Export
/// swaps that source for a MemoryStreamStore and runs one pok pass over an in-memory copy of the
/// file's buffer. It then writes the buffer out with ejow, and if ejon returns true it reopens that
/// output for a second pok pass, reported in its own section. The original source is restored in
/// finally on every exit path, including exceptions.
/// </summary>
internal sealed class ReportExporter {
    private readonly string _fileName;
    private readonly SettingsHolder2 _settingsHolder;
    public ReportExporter(string fileName, SettingsHolder2 settingsHolder) {
        _fileName = fileName;
        // A name without an extension is passed through a fixed format string before any other
        // use.
        bool noExtension = string.IsNullOrEmpty(System.IO.Path.GetExtension(_fileName));
        if (noExtension) {
            _fileName = string.Format(StringDecoder2.GetString(1579590706), (object)_fileName);
        }
        _settingsHolder = settingsHolder;
        // The constructor already changes the shared settings through auzi, before Export is
        // called.
        _settingsHolder.GetSettings().auzi(new ItemList11());
    }
    public ExecutionResult Export() {
        IResourceSource3 previousSource = _settingsHolder.GetSettings().auyi();
        // The old source is kept: the report and output files are opened on it, not on the
        // MemoryStreamStore that is active while pok runs.
        _settingsHolder.GetSettings().auyj(new MemoryStreamStore());
        try {
            string reportName = string.Format(StringDecoder2.GetString(1579590848), (object)System.IO.Path.GetFileNameWithoutExtension(_fileName));
            StreamEntry reportEntry = previousSource.OpenOutputFile(reportName);
            if (reportEntry.GetStream() == null) {
                throw new System.IO.IOException(string.Format(StringDecoder2.GetString(1579590870), (object)reportEntry.GetName()));
            }
            // Disposing the writer also closes the report entry's stream.
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(reportEntry.GetStream())) {
                writer.WriteLine(StringDecoder2.GetString(1579590901));
                writer.WriteLine(StringDecoder2.GetString(1579590825));
                pok document = new pok(_fileName, _settingsHolder);
                System.IO.MemoryStream buffer = document.ejoq();
                // ToArray copies the bytes, so the second pok reads its own stream and the
                // original buffer stays available for ejow.
                document = new pok(new System.IO.MemoryStream(buffer.ToArray()), _settingsHolder, document, 2);
                document.ejom((DataKind)1);
                ExecutionResult result = document.__n595d9fd79f0af2cdc512a8d4();
                // A result whose numeric value is below 2 writes one line and ends the export with
                // that result.
                if ((int)result < 2) {
                    writer.WriteLine(StringDecoder2.GetString(1579591500));
                    return result;
                }
                document.ejot(writer);
                string extension = System.IO.Path.GetExtension(_fileName);
                string outputName = string.Format(StringDecoder2.GetString(1579591548), (object)System.IO.Path.GetFileNameWithoutExtension(_fileName), (object)(string.IsNullOrEmpty(extension) ? StringDecoder2.GetString(1580285925) : extension));
                document.ejow(buffer, outputName, previousSource);
                if (!document.ejon()) {
                    writer.WriteLine();
                    writer.WriteLine(StringDecoder2.GetString(1579591433));
                    return result;
                }
                StreamEntry outputEntry = previousSource.Open(outputName, false);
                if (outputEntry.GetStream() == null) {
                    throw new System.IO.IOException(string.Format(StringDecoder2.GetString(1579590870), (object)outputEntry.GetName()));
                }
                using (System.IO.Stream outputStream = outputEntry.GetStream()) {
                    // The auzh collection is cleared before the pass over the written output, so
                    // entries from the first pass are not carried into it.
                    _settingsHolder.GetSettings().auzh().Clear();
                    document = new pok(outputEntry.GetStream(), _settingsHolder, document, 3);
                    document.ejom((DataKind)1);
                    ExecutionResult secondResult = document.__n595d9fd79f0af2cdc512a8d4();
                    writer.WriteLine();
                    writer.WriteLine(StringDecoder2.GetString(1579591477));
                    writer.WriteLine(StringDecoder2.GetString(1579590825));
                    // The first pass's result is returned whatever secondResult is; the second
                    // pass only changes what the report says.
                    if ((int)secondResult < 2) {
                        writer.WriteLine(StringDecoder2.GetString(1579591633));
                        return result;
                    }
                    document.ejot(writer);
                }
                return result;
            }
        } finally {
            _settingsHolder.GetSettings().auyj(previousSource);
        }
    }
}
