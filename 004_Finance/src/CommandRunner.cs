/*
 * Builds a list of text lines from string-table entries, the session's fullName and one line per
 * selected entry. It then writes them through the session's CommandWriter: the first line with
 * ebf, the rest with ebg, then ebk, and ebi runs at the end in every case.
 */
using System.Collections;

internal sealed class CommandRunner {
    private ArchiveSession session;
    internal CommandRunner(ArchiveSession archiveSession) {
        session = archiveSession;
    }
    /// <summary>
    /// BuildLines always returns at least seven lines, so lines[0] exists even when no entries are
    /// selected.
    /// </summary>
    internal void Execute() {
        ArrayList lines = BuildLines();
        CommandWriter writer = session.GetInfoPath();
        try {
            writer.ebf((string)lines[0]);
            for (int i = 1; i < lines.Count; i++) {
                string line = (string)lines[i];
                writer.ebg(line);
            }
            writer.ebk();
        } finally {
            if (writer != null) {
                writer.ebi();
            }
        }
    }
    private ArrayList BuildLines() {
        ArrayList lines = new ArrayList();
        lines.Add(StringTable2.fmp(1901535778));
        lines.Add(StringTable2.fmp(1901535712) + session.fullName + StringTable2.fmp(1901530782));
        lines.Add(StringTable2.fmp(1901535647));
        lines.Add(StringTable2.fmp(1901535650));
        lines.Add(StringTable2.fmp(1901535563));
        for (int index = 0; index < session.selectedEntries.Count; index++) {
            // Entries are numbered from index + 1 and passed to PadNumber with width 3, so the
            // first selected entry uses number 1.
            string entryName = StringTable2.fmp(1901542556) + TextEscaper.PadNumber(index + 1, 3) + StringTable2.fmp(1901535598);
            lines.Add(StringTable2.fmp(1901535515) + entryName + StringTable2.fmp(1901530782));
        }
        lines.Add(StringTable2.fmp(1901535537));
        lines.Add(StringTable2.fmp(1901535444));
        return lines;
    }
}
