using System;

namespace DraneZo.Printing
{
    /// <summary>
    /// Specifies settings for a printer.
    /// </summary>
    public class PrinterSettings
    {
        private string printerName;

        private readonly PageSettings defaultPageSettings;
        /// <summary>
        /// Starts empty, and the setter rejects null or empty, so an empty name means it was never
        /// assigned. Conversion copies it only when PrintToFile is set and the name is non-empty.
        /// </summary>
        private string printFileName = string.Empty;
        /// <summary>
        /// -1 means the copy count was never set and conversion leaves the native count alone. The
        /// setter rejects negatives, so -1 exists only before the first assignment.
        /// </summary>
        private short copies = -1;

        private int fromPage;

        private Duplex duplex = Duplex.Default;
        private int toPage;
        /// <summary>
        /// Default upper bound. The setter only checks for a non-negative value and does not
        /// compare it with MinimumPage, FromPage or ToPage.
        /// </summary>
        private int maximumPage = 9999;
        private int minimumPage;

        private PrintRange printRange;
        private Uri printerUri;
        private bool collate;

        private bool printToFile;

        /// <summary>
        /// True from construction until PrinterName or PrinterUri is assigned. While true,
        /// conversion keeps the native printer selection.
        /// </summary>
        private bool skipPrinterName;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterSettings"/> class.
        /// </summary>
        public PrinterSettings()
        {
            // The page settings receive this instance, so they are tied to the printer settings
            // that own them.
            defaultPageSettings = new PageSettings(this);
            // A fresh instance names no printer, so conversion must not overwrite the native
            // default printer.
            SetSkipPrinterName(true);
        }

        /// <summary>
        /// Gets or sets the number of copies of the document to print.
        /// </summary>
        public short Copies
        {
            get => copies;
            set
            {
                if (value < 0)
                    throw new ArgumentException(string.Format(StringTable.axlb(1487811462), StringTable.axlb(1487798348), value, 0));
                copies = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the sorts individual
        /// copies of the multicopy document being printed.
        /// </summary>
        public bool Collate
        {
            get => collate;
            set => collate = value;
        }

        /// <summary>
        /// Gets a PageSettings object that describes the view default page settings for the printer.</summary>
        /// <returns>A PageSettings that represents the default page settings.</returns>
        public PageSettings DefaultPageSettings => defaultPageSettings;

        /// <summary>
        /// Gets or sets the duplex settings for the printer.
        /// </summary>
        public Duplex Duplex
        {
            get => duplex;
            set
            {
                // This range check relies on Default and Horizontal being the lowest and highest
                // Duplex values. Any value outside them throws.
                if (value < Duplex.Default || value > Duplex.Horizontal)
                    throw new ArgumentException(string.Format(StringTable.axlb(1487810623), StringTable.axlb(1487637772),
                        (int)value,
                        typeof(Duplex)));
                duplex = value;
            }
        }

        /// <summary>
        /// Gets or sets the beginning page number of the print range of the document to print.
        /// </summary>
        public int FromPage
        {
            get => fromPage;
            set
            {
                if (value < 0)
                    throw new ArgumentException(string.Format(StringTable.axlb(1487811462), StringTable.axlb(1487811375), value, 0));
                fromPage = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum value of the From and To settings.
        /// </summary>
        public int MaximumPage
        {
            get => maximumPage;
            set
            {
                if (value < 0)
                    throw new ArgumentException(string.Format(StringTable.axlb(1487811462), StringTable.axlb(1487811390), value, 0));
                maximumPage = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum value of the From and To settings.
        /// </summary>
        public int MinimumPage
        {
            get => minimumPage;
            set
            {
                if (value < 0)
                    throw new ArgumentException(string.Format(StringTable.axlb(1487811462), StringTable.axlb(1487811328), value, 0));
                minimumPage = value;
            }
        }

        /// <summary>
        /// Gets or sets the print file name of the document to print.
        /// </summary>
        public string PrintFileName
        {
            get => printFileName;
            set
            {
                // An empty string is also rejected, with ArgumentNullException rather than
                // ArgumentException.
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentNullException(StringTable.axlb(1487811346));
                printFileName = value;
            }
        }

        /// <summary>
        /// Gets or sets the print range of the document to print.
        /// </summary>
        public PrintRange PrintRange
        {
            get => printRange;
            set
            {
                // Enum.IsDefined rejects any value that is not a declared member, including
                // combined or out-of-range casts.
                if (!Enum.IsDefined(typeof(PrintRange), value))
                    throw new ArgumentException(string.Format(StringTable.axlb(1487810623), StringTable.axlb(1487811430),
                        (int)value,
                        typeof(PrintRange)));
                printRange = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the output is sent to a file.
        /// </summary>
        public bool PrintToFile
        {
            get => printToFile;
            set => printToFile = value;
        }

        /// <summary>
        /// Gets or sets the name of the printer to use.
        /// </summary>
        public string PrinterName
        {
            get => printerName;
            set
            {
                printerName = value;
                // Any assignment, even null, marks the name as chosen, so conversion then copies
                // it to the native settings.
                SetSkipPrinterName(false);
            }
        }

        public Uri PrinterUri
        {
            get => printerUri;
            set
            {
                // Assigning a URI also clears the skip flag, so the printer name is copied on
                // conversion even if only the URI was set.
                SetSkipPrinterName(false);
                printerUri = value;
            }
        }

        internal bool ShouldSkipPrinterName()
        {
            return skipPrinterName;
        }

        private void SetSkipPrinterName(bool value)
        {
            skipPrinterName = value;
        }

        /// <summary>
        /// Gets or sets the ending page number of the print range of the document to print.
        /// </summary>
        public int ToPage
        {
            get => toPage;
            set
            {
                // Only negatives are rejected. ToPage may still be below FromPage or above
                // MaximumPage.
                if (value < 0)
                    throw new ArgumentException(string.Format(StringTable.axlb(1487811462), StringTable.axlb(1487811447), value, 0));
                toPage = value;
            }
        }

        public override string ToString()
        {
            return string.Format(StringTable.axlb(1487811396), PrinterName, Copies, Collate, Duplex, FromPage, PrintFileName,
                ToPage);
        }
    }
}
