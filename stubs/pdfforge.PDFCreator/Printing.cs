// Stand-in for the PDFCreator printer helpers (not served). The spooler is a stand-in too: a
// printer is a key under HKLM\SYSTEM\CurrentControlSet\Control\Print\Printers (Mono's registry)
// whose values "Name" and "Port" name it and its port; PDFCreator printers use the port "pdfcmon". stubs/PrinterHelper
// installs and repairs them.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace pdfforge.PDFCreator.Core.Printing.Printer
{
    public interface ISystemPrinterProvider
    {
        IEnumerable<string> GetInstalledPrinterNames();
        string GetPortName(string printerName);
    }

    public class SystemPrinterProvider : ISystemPrinterProvider
    {
        public const string PrintersKey = @"SYSTEM\CurrentControlSet\Control\Print\Printers";

        /// <summary>The value "Name" of each printer key (key names may lose their case).</summary>
        public IEnumerable<string> GetInstalledPrinterNames()
        {
            var names = new List<string>();
            using (var key = Registry.LocalMachine.OpenSubKey(PrintersKey))
            {
                if (key == null)
                    return names;
                foreach (string sub in key.GetSubKeyNames())
                    using (var printer = key.OpenSubKey(sub))
                        names.Add(printer.GetValue("Name") as string ?? sub);
            }
            return names;
        }

        public string GetPortName(string printerName)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(PrintersKey + "\\" + printerName))
                return key == null ? null : key.GetValue("Port") as string;
        }
    }

    public interface IPrinterHelper
    {
        IEnumerable<string> GetPDFCreatorPrinters();
        string GetApplicablePDFCreatorPrinter(string requestedPrinter, string defaultPrinter);
    }

    public class PrinterHelper : IPrinterHelper
    {
        public const string PdfCreatorPort = "pdfcmon";
        private readonly ISystemPrinterProvider printers;

        public PrinterHelper(ISystemPrinterProvider systemPrinterProvider)
        {
            printers = systemPrinterProvider;
        }

        /// <summary>The installed printers that print to the PDFCreator port.</summary>
        public IEnumerable<string> GetPDFCreatorPrinters()
        {
            return printers.GetInstalledPrinterNames()
                .Where(p => string.Equals(printers.GetPortName(p), PdfCreatorPort, StringComparison.OrdinalIgnoreCase))
                .ToList();
        }

        /// <summary>The requested printer if it is a PDFCreator printer, else the default one if it
        /// is, else the first PDFCreator printer; null when there is none.</summary>
        public string GetApplicablePDFCreatorPrinter(string requestedPrinter, string defaultPrinter)
        {
            var list = GetPDFCreatorPrinters().ToList();
            if (list.Contains(requestedPrinter))
                return requestedPrinter;
            if (list.Contains(defaultPrinter))
                return defaultPrinter;
            return list.FirstOrDefault();
        }
    }
}
