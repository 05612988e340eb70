/*
 * When the $damaged config entry is true, writes a damaged-PDF report from session config entries
 * and then clears $damaged and $pdaTable; it always returns true.
 */
using System;
using System.Text;
using System.IO;

[Serializable]
internal sealed class ReportWriter3 : ActionRegistry2
{
    /// <summary>
    /// The returned text is a fixed file name.
    /// </summary>
    public override string DisplayName()
    {
        return "bad_damaged_pdf.txt";
    }

    public override bool Execute(EvalStack stack)
    {
        string text;
        ConfigSection config = stack.GetSessionState().GetConfig();
        if (config.GetEntryByName("$damaged").Equals(new BoolValue(true)))
        {
            using (var stringWriter = new StringWriter(new StringBuilder()))
            {
                var writer = stringWriter;

                writer.Write("Damaged any PDF file. Name : ");
                writer.Write(config.GetEntryByName("$pdfName").Describe());
                writer.Write(", Page : ");
                writer.Write(config.GetEntryByName("$pageNumber").Describe());
                writer.WriteLine(" !!!");
                // The problem-table line is written only when $pdaTable holds something other than
                // an empty value.
                if (!config.GetEntryByName("$pdaTable").Equals(new EmptyValue2()))
                {
                    writer.Write("Table with problems : ");
                    writer.WriteLine(config.GetEntryByName("$pdaTable").Describe());
                    writer.WriteLine();
                }
                // The text is finished and used only when $pageInRegion is true; otherwise the
                // composed lines are dropped.
                if (config.GetEntryByName("$pageInRegion").Equals(new BoolValue(true)))
                {
                    writer.WriteLine("Test : pageInRegion : test fault ");
                    writer.WriteLine(config.GetEntryByName("$pageInRegionValues").Describe());
                    writer.WriteLine();
                    writer.WriteLine("Test : textIntersections : test fault ");
                    writer.WriteLine(config.GetEntryByName("$textIntersectionRegionValues").Describe());
                    writer.WriteLine();
                    writer.WriteLine("Test : isTextInColumn : test fault ");
                    writer.WriteLine(config.GetEntryByName("$textInColumnValues").Describe());
                    writer.WriteLine();
                    writer.Flush();
                    writer.Close();
                    text = stringWriter.ToString();
                    // If CheckSessionFlag is false, the report is thrown as an exception, which
                    // also skips the resets below; otherwise it becomes the stack label and, in
                    // verbose mode, is written to standard error.
                    if (!stack.CheckSessionFlag())
                    {
                        throw new Exception(text);
                    }
                    stack.SetLabel(text);
                    if (stack.IsVerbose())
                    {
                        Console.Error.WriteLine(text);
                    }
                }
            }
            // After the reset, later calls write nothing until $damaged is set to true again.
            config.SetEntryByName("$damaged", new BoolValue(false));
            config.SetEntryByName("$pdaTable", new EmptyValue2());
        }
        return true;
    }
}
