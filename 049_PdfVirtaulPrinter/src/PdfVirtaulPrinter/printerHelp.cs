/*
 * Checks and repairs a PDFCreator virtual printer. It decides whether a named printer is listed
 * among the PDFCreator printers and whether the pdfcmon port-monitor registry values name the
 * expected program. When they don't, it runs PrinterHelper.exe from this assembly's directory with
 * elevation. The constructor creates the printer, assembly, shell-execute and file helpers once,
 * and each method works through them. CreatePrint first asks for an edit, checks again, and only
 * installs if the check still fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SystemInterface.IO;
using pdfforge.PDFCreator.Core.Printing.Printer;
using pdfforge.PDFCreator.Utilities;

namespace PdfVirtaulPrinter
{
    class printerHelp
    {

        private ISystemPrinterProvider _systemPrinterProvider;
        private IPrinterHelper _printerHelper;
        private IAssemblyHelper _assemblyHelper;
        private IShellExecuteHelper _shellExecuteHelper;
        private IFile _file;

        public  printerHelp()
        {
            _systemPrinterProvider = new SystemPrinterProvider();
            _printerHelper = new PrinterHelper(_systemPrinterProvider);
            // PrinterHelper.exe is looked up next to this assembly, not in the working directory.
            _assemblyHelper = new AssemblyHelper(GetType().Assembly);
            _shellExecuteHelper = new ShellExecuteHelper();
            _file =  new SystemWrapper.IO.FileWrap();
        }

        public bool Exists(string printName)
        {
            IEnumerable<string> printers = _printerHelper.GetPDFCreatorPrinters();
            foreach (var o in printers)
            {
                // The comparison is exact and case-sensitive, so a name that differs only in case
                // counts as absent.
                if (o == printName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when the printer exists and both pdfcmon registry "Program" values equal
        /// runSoft, ignoring case. Opens the keys read-only; a missing key or value gives false.
        /// </summary>
        public bool PrintSoft(string printName, string runSoft)
        {
            if (!Exists(printName))  return false;
            Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;

            // Both keys are disposed by the using blocks. A key that is missing comes back null
            // and is handled as false below.
            using (Microsoft.Win32.RegistryKey portsKey = localMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Print\Monitors\pdfcmon\Ports", false))
            using (Microsoft.Win32.RegistryKey pdfcmonKey = localMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Print\Monitors\pdfcmon\Ports\pdfcmon", false))
            {
            Object portsProgram = portsKey == null ? null : portsKey.GetValue("Program");
            if (portsProgram == null) return false;
            string print_port = portsProgram.ToString();

            Object pdfcmonProgram = pdfcmonKey == null ? null : pdfcmonKey.GetValue("Program");
            if (pdfcmonProgram == null) return false;
            string print_pdfcmon = pdfcmonProgram.ToString();
            
            if (print_port.Equals(runSoft, StringComparison.OrdinalIgnoreCase) && print_pdfcmon.Equals(runSoft,StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            
            return false;
            }
        }


        public bool CreatePrint(string printName, string ExeFile)
        {
            Console.WriteLine("Repair printer: {0}",printName);

            // With printer My PDF and program C:\a b\x.exe, this builds: -e "My PDF" -o "C:\a
            // b\x.exe".
            string arguments = "-e " + QuoteArgument(printName) + " -o " + QuoteArgument(ExeFile);
            // The call's result is ignored; success is judged only by the registry check that
            // follows.
            CallPrinterHelper(arguments);

            if (PrintSoft(printName, ExeFile)) return true;

            Console.WriteLine("install {0}", printName);
            arguments = "-i " + QuoteArgument(printName) + " -o " + QuoteArgument(ExeFile);
            CallPrinterHelper(arguments);

            return PrintSoft(printName, ExeFile);
        }

        /// <summary>
        /// Quotes a value for a Windows command line. Backslashes before a quote are doubled and
        /// the quote is escaped, so a"b becomes "a\"b". Trailing backslashes are doubled so they
        /// don't escape the closing quote, so C:\dir\ becomes "C:\dir\\". Null becomes an empty
        /// quoted pair.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            if (value == null) return "\"\"";
            string escaped = Regex.Replace(value, @"(\\*)""", "$1$1\\\"");
            escaped = Regex.Replace(escaped, @"(\\+)$", "$1$1");
            return "\"" + escaped + "\"";
        }

        private bool CallPrinterHelper(string arguments)
        {
            string printerHelperPath = PathSafe.Combine(_assemblyHelper.GetAssemblyDirectory(), "PrinterHelper.exe");
            // If the helper executable is missing, nothing is launched and false is returned.
            if (!_file.Exists(printerHelperPath))
            {
                Console.WriteLine("not find {0}", printerHelperPath);
                return false;
            }
            return CallProgramAsAdmin(printerHelperPath, arguments);
        }

        private bool CallProgramAsAdmin(string path, string arguments)
        {
            // Any result other than ShellExecuteResult.Success gives false.
            return _shellExecuteHelper.RunAsAdmin(path, arguments) == ShellExecuteResult.Success;
        }

        public bool IsRepairRequired()
        {
            // This gives true only when no PDFCreator printer exists at all, whatever its name.
            IEnumerable<string> printers = _printerHelper.GetPDFCreatorPrinters();
            if (printers.Any())
            {
                return false;
            }

            return true;
        }
        
    }
}
