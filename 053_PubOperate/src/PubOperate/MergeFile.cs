/*
 * Combines the files in a '|'-separated list into one output, and the output extension picks the
 * mode. Word documents are appended in order, workbook sheets are copied into one workbook, and
 * text lines are concatenated. Each input that exists is read and then deleted, and missing inputs
 * are skipped. Empty arguments return -1; every other case returns 0, including an unsupported
 * output extension, which writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PubMethod;
using PubOperate;
using System.IO;

namespace PubOperate
{
    public class MergeFile
    {
        public static int MergeAllFiles(string Infiles, string outfile)
        {
            if (string.IsNullOrEmpty(Infiles) || string.IsNullOrEmpty(outfile))
            {
                return -1;
            }

            string[] infilelist = Infiles.Split('|');
            if (outfile.ToLower().EndsWith(".doc") || outfile.ToLower().EndsWith(".docx"))
            {
                // The new document's default child nodes are removed so the output holds only the
                // appended inputs.
                ZenbeMex.Document DocFile = new ZenbeMex.Document();
                foreach (ZenbeMex.Node child in DocFile.ChildNodes)
                {
                    child.Remove();
                }
                for (int i = 0; i < infilelist.Length; i++)
                {
                    string tfile = infilelist[i];
                    if (File.Exists(tfile))
                    {
                        // Open the file with read-only access.
                        FileStream fileStream = new FileStream(tfile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        try
                        {
                            ZenbeMex.Document DocFileTemp = new ZenbeMex.Document(fileStream);
                            // Start the import.
                            DocFile.AppendDocument(DocFileTemp, ZenbeMex.ImportFormatMode.KeepSourceFormatting);
                        }
                        finally
                        {
                            fileStream.Close();
                            fileStream.Dispose();
                        }
                        try
                        {
                            if (File.Exists(tfile))
                            {
                                // Deletion happens only after the input has been read; a file that
                                // fails to load throws out of the method before this point, so it
                                // is not deleted and no output is saved.
                                File.Delete(tfile);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // A .doc name saves in Doc format; any other name reaching this point ends in
                // .docx and saves as Docx.
                if (outfile.ToLower().EndsWith(".doc"))
                {
                    DocFile.Save(outfile, ZenbeMex.SaveFormat.Doc);
                }
                else
                {
                    DocFile.Save(outfile, ZenbeMex.SaveFormat.Docx);
                }
            }
            else if (outfile.ToLower().EndsWith(".xlsx"))
            {
                Aspose.Cells.Workbook xlsxFileTemp = new Aspose.Cells.Workbook();
                // The default sheets are removed so that only the copied sheets appear.
                xlsxFileTemp.Worksheets.Clear();
                int index = 0;
                for (int i = 0; i < infilelist.Length; i++)
                {
                    string tfile = infilelist[i];
                    if (File.Exists(tfile))
                    {
                        // Open the file with read-only access.
                        FileStream fileStream = new FileStream(tfile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        Aspose.Cells.Workbook xlsxFile = null;
                        try
                        {
                        xlsxFile = new Aspose.Cells.Workbook(fileStream);
                        //循环copy sheet
                        for (int j = 0; j < xlsxFile.Worksheets.Count; j++)
                        {
                            // The counter runs across all inputs, so sheets are renamed in order:
                            // inputs with 2 and 3 sheets yield sheets 1 to 5, and the original
                            // sheet names are not kept.
                            index++;
                            string sheetName = index.ToString();
                            xlsxFileTemp.Worksheets.Add(sheetName);
                            xlsxFileTemp.Worksheets[sheetName].Copy(xlsxFile.Worksheets[j]);
                        }
                        }
                        finally
                        {
                            fileStream.Close();
                            fileStream.Dispose();
                            if (xlsxFile != null)
                            {
                                xlsxFile.Dispose();
                            }
                        }
                        try
                        {
                            if (File.Exists(tfile))
                            {
                                File.Delete(tfile);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                xlsxFileTemp.Save(outfile);
            }
            else if (outfile.ToLower().EndsWith(".txt"))
            {
                // FileMode.Create truncates an existing output before any input is read.
                FileStream FileStreamTemp = new FileStream(outfile, FileMode.Create);
                StreamWriter SreamWriterTemp = new StreamWriter(FileStreamTemp);
                try
                {
                for (int i = 0; i < infilelist.Length; i++)
                {
                    string tfile = infilelist[i];
                    if (File.Exists(tfile))
                    {
                        // Inputs are read in the system default code page, while the writer above
                        // uses its default UTF-8 encoding.
                        StreamReader reader = new StreamReader(tfile, Encoding.Default);
                        try
                        {
                        string s;
                        while ((s = reader.ReadLine()) != null)
                        {
                            // Each line is rewritten with CR LF, so mixed line endings become CR
                            // LF and the final line gains one even if the input lacked it.
                            SreamWriterTemp.Write(s);
                            SreamWriterTemp.Write("\r\n");
                        }
                        }
                        finally
                        {
                            reader.Close();
                            reader.Dispose();
                        }
                        try
                        {
                            if (File.Exists(tfile))
                            {
                                File.Delete(tfile);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                }
                finally
                {
                    // Runs even if an input fails, so the output file is flushed and closed with
                    // whatever was written.
                    SreamWriterTemp.Flush();
                    SreamWriterTemp.Close();
                    FileStreamTemp.Close();
                }
            }

            return 0;
        }
    }
}
