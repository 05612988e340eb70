// Stand-in for PDFCreator's printer installer "PrinterHelper.exe" and the Windows spooler (not in
// the repo). The spooler here is Mono's registry: a printer is the key
// HKLM\SYSTEM\CurrentControlSet\Control\Print\Printers\<name> with values Name and Port; the PDFCreator port
// monitor "pdfcmon" keeps the program it hands print jobs to in the value Program of
// HKLM\SYSTEM\CurrentControlSet\Control\Print\Monitors\pdfcmon\Ports and of its subkey pdfcmon.
//   PrinterHelper -i <printer> -o <program>   install the printer on the pdfcmon port, set the program
//   PrinterHelper -e <printer> -o <program>   repair: set the program of an installed printer's port
// Exit code 0 on success, 1 when there is nothing to repair, 2 on wrong arguments.
using System;
using Microsoft.Win32;

namespace PrinterHelperStandIn
{
    public static class Program
    {
        private const string Printers = @"SYSTEM\CurrentControlSet\Control\Print\Printers";
        private const string MonitorPorts = @"SYSTEM\CurrentControlSet\Control\Print\Monitors\pdfcmon\Ports";

        public static int Main(string[] args)
        {
            string mode = null, printer = null, program = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "-i": case "-e": mode = args[i]; printer = args[i + 1]; break;
                    case "-o": program = args[i + 1]; break;
                }
            }
            if (mode == null || string.IsNullOrEmpty(printer) || program == null)
            {
                Console.Error.WriteLine("usage: PrinterHelper -i|-e <printer> -o <program>");
                return 2;
            }
            if (mode == "-e")
            {
                using (var key = Registry.LocalMachine.OpenSubKey(Printers + "\\" + printer))
                    if (key == null)
                    {
                        Console.Error.WriteLine("No printer " + printer + " to repair.");
                        return 1;
                    }
            }
            else
            {
                using (var key = Registry.LocalMachine.CreateSubKey(Printers + "\\" + printer))
                {
                    key.SetValue("Name", printer);
                    key.SetValue("Port", "pdfcmon");
                }
            }
            using (var ports = Registry.LocalMachine.CreateSubKey(MonitorPorts))
            {
                ports.SetValue("Program", program);
                using (var port = ports.CreateSubKey("pdfcmon"))
                    port.SetValue("Program", program);
            }
            Console.WriteLine((mode == "-i" ? "Installed " : "Repaired ") + printer + " -> " + program);
            return 0;
        }
    }
}
