/*
 * Reports whether the wrapped workbook carries revision data, and removes that data. HasRevisions
 * checks the in-memory revision logs first and falls back to a named stream in the encryption
 * context only when no logs exist. ClearRevisions resets the settings flag, the ciru link and the
 * cached logs. When a context exists, it also removes two named streams and clears per-sheet
 * state.
 */
using System.IO;

internal sealed class RevisionManager
{
    [FieldFlag]
    internal Aspose.Cells.Workbook TargetWorkbook;

    internal RevisionManager(Aspose.Cells.Workbook workbook)
    {
        TargetWorkbook = workbook;
    }

    internal bool HasRevisions()
    {
        Aspose.Cells.WorksheetCollection sheets = TargetWorkbook.Worksheets;
        Aspose.Cells.Revisions.RevisionLogCollection logs = sheets.cjee;
        // When ciru.bcjr is set, the logs come from the RevisionLogs property instead of the
        // cached cjee field.
        if (TargetWorkbook.ciru != null && TargetWorkbook.ciru.bcjr != null)
        {
            logs = sheets.RevisionLogs;
        }

        // A non-empty log collection settles the answer here: true if some log has entries in
        // chmj, false otherwise, without consulting the stream.
        if (logs != null && logs.Count > 0)
        {
            foreach (Aspose.Cells.Revisions.RevisionLog log in logs)
            {
                if (log.chmj != null && log.chmj.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        EncryptionContext context = sheets.cjek();
        if (context != null)
        {
            return dpy.anjg((Stream)context.udu().anyf(StringTable.xjd(-300958608)));
        }
        // With no context, the cixd setting decides whether to look up the context a second time
        // or return false.
        if (!TargetWorkbook.Settings.cixd())
        {
            return false;
        }
        context = sheets.cjek();
        if (context != null)
        {
            return dpy.anjg((Stream)context.udu().anyf(StringTable.xjd(-300958608)));
        }
        return false;
    }

    internal bool HasUsableSheets()
    {
        TargetWorkbook.Worksheets.cjek();
        return false;
    }

    internal void ClearRevisions()
    {
        TargetWorkbook.Settings.ciwu(false);
        if (TargetWorkbook.ciru != null)
        {
            TargetWorkbook.ciru.bcjr = null;
        }

        Aspose.Cells.WorksheetCollection sheets = TargetWorkbook.Worksheets;
        EncryptionContext context = sheets.cjek();
        sheets.cjee = null;
        if (context != null)
        {
            context.udu().Remove((object)StringTable.xjd(-300958608));
            context.udu().Remove((object)StringTable.xjd(-300958619));
            sheets.cjef((EntryCollection)null);
            sheets.cjef(false);
            TargetWorkbook.Settings.civl = false;
            foreach (Aspose.Cells.Worksheet sheet in sheets)
            {
                sheet.cizj = null;
            }
        }
    }
}
