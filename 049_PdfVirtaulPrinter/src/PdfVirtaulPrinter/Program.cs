/*
 * Command-line entry point that picks one of three modes from the first argument, compared
 * case-insensitively. "initprint" makes sure a named virtual printer exists and is tied to a given
 * program, then saves settings loaded from a registry path. "export" reads a numbered list of
 * input files from an ini file and passes it to pdfCreator, writing into an output directory.
 * "infodatafile" has pdfCreator convert from an info file into one output file. The return value
 * is the exit code: 1 when the chosen mode succeeds, and 0 for an unknown command or too few
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PdfVirtaulPrinter.utilit;
using pdfforge.PDFCreator.Utilities;
using Job=pdfforge.PDFCreator.Conversion.Jobs.Jobs.Job;

namespace PdfVirtaulPrinter
{
    class Program
    {
        public static void CheckPrint(string printName, string runSoft)
        {
            printerHelp print = new printerHelp();
            if (print.PrintSoft(printName, runSoft))
            {
                Console.WriteLine("exists print");
            }
            else
            {
                if (!print.CreatePrint(printName, runSoft))
                {
                    Console.WriteLine("create print failer");
                }
            }
            
        }

        public static void CheckSettings(string regPath)
        {
            var settings = new LoaderSettings(regPath);
            settings.SaveSettings();
        }


        public static int Main(string[] args)
        {
            int result = 0;
            // At least two arguments are needed here, but every branch below asks for more, so a
            // short argument list falls through and returns 0.
            if (args.Length > 1)
            {
                string cm = args[0].ToLower();
                if (args.Length > 3 && cm == "initprint")
                {
                    string printName = args[1];
                    string runSoft   = args[2];
                    string regpath   = args[3];
                    // The printer check runs before the settings are saved, and result is set to 1
                    // whatever CheckPrint reported.
                    CheckPrint(printName, runSoft);
                    CheckSettings(regpath);
                    result = 1;
                } else if (args.Length > 3 && cm == "export")
                {
                    Console.WriteLine("////////////start print/////////////////");
                    string printname = args[1];
                    string inifile   = args[2];
                    string outDir   = args[3];

                    List<string> files = new List<string>();
                    // The "number" key in the "inFile" section gives the count, and keys "1" to
                    // that count name the files. For example, number=3 reads keys "1", "2" and "3"
                    // in that order.
                    uint i = IniFileHelp.ReadIniData("inFile", "number", 0, inifile);
                    for (int j = 1; j <= i; j++)
                    {
                        string file = IniFileHelp.ReadIniData("inFile", j.ToString(), "", inifile);
                        files.Add(file);
                    }
                    string user = null;
                    // The user stays null when it is not given, whereas infodatafile defaults it
                    // to an empty string.
                    if (args.Length > 4)
                    {
                       user = args[4];
                    }

                    int file_count = 0;
                    if (args.Length > 5)
                    {
                        string file_count_str = args[5];
                        // int.Parse throws FormatException on text that is not a number, and
                        // nothing here catches it.
                        file_count = int.Parse(file_count_str);
                    }
                    // Path.GetTempPath ends with a directory separator, so plain concatenation
                    // gives a "pdfVirtaul" folder directly under the temp directory.
                    pdfCreator creator = new pdfCreator(Path.GetTempPath() + "pdfVirtaul", printname, inifile, user, file_count);
                    if (creator.StarteConveretAllowingInf(files, outDir)) result = 1;
                    Console.WriteLine("////////////end print/////////////////");
                } else if (args.Length > 4 && cm == "infodatafile")
                {
                    string printname = args[1];
                    string inifile = args[2];
                    string outFile = args[3];
                    string infoFile = args[4];
                    string user="";
                    if (args.Length > 5)
                    {
                        user = args[5];                    }              
                    pdfCreator creator = new pdfCreator( Path.GetTempPath() + "pdfVirtaul", printname, inifile, user,0);
                    if (creator.StarteConveretInf(infoFile, outFile)) result = 1;
                }
            }
            return result;
           
        }
    }
}
