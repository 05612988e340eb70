using System;


namespace DraneZo.Printing
{
    /// <summary>
    /// Contains information about a printer.
    /// </summary>        
    public class PrinterSettings
    {
        /// <summary>
        /// Null until PrinterName is assigned; while the default-printer flag is set, this value is
        /// not copied to the native settings.
        /// </summary>
        private string printerName;
        /// <summary>
        /// -1 means no copy count was chosen. The setter rejects negatives, so only the initial
        /// value can be -1, and conversion then leaves the native count untouched.
        /// </summary>
        private short copies = -1;
        private readonly PageSettings defaultPageSettings;
        private Duplex duplex = DraneZo.Printing.Duplex.Default;
        private int fromPage;
        private int toPage;
        private int maximumPage = 0x270f;
        /// <summary>
        /// Starts empty, but the setter rejects null and empty, so an empty name only means it was
        /// never set.
        /// </summary>
        private string printFileName = string.Empty;
        private int minimumPage;
        private PrintRange printRange;
        private System.Uri printerUri;
        private bool collate;
        private bool printToFile;
        private bool usingDefaultPrinter;

        /// <summary>
        /// Page settings get a reference back to this instance. A new object counts as using the
        /// default printer until PrinterName or PrinterUri is assigned.
        /// </summary>
        public PrinterSettings()
        {
            this.defaultPageSettings = new PageSettings(this);
            this.SetUsingDefaultPrinter(true);
        }

        /// <summary>
        /// Gets or sets the number of copies to print.
        /// </summary>
        public short Copies
        {
            get { return this.copies; }

            set
            {
                // Zero is accepted; only negative counts throw.
                if (value < 0)
                {
                    throw new ArgumentException(string.Format(StringTable.bbaj(1814252148), (object)StringTable.bbaj(1814261947), (object)value, (object)0));
                }
                this.copies = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether multiple copies are collated.
        /// </summary>
        public bool Collate
        {
            get { return this.collate; }
            set { this.collate = value; }
        }

        /// <summary>
        /// Gets the default page settings as defined by the printer driver.
        /// </summary>
        public PageSettings DefaultPageSettings
        {
            get { return this.defaultPageSettings; }
        }

        /// <summary>
        /// Gets or sets the duplex mode of the printer.
        /// </summary>
        public Duplex Duplex
        {
            get { return this.duplex; }
            set
            {
                // Accepts integer values -1 through 3 by range alone, without Enum.IsDefined as
                // PrintRange uses.
                if ((int)value < -1 || (int)value > 3)
                {
                    throw new ArgumentException(string.Format(StringTable.bbaj(1814252317), (object) StringTable.bbaj(1814498499), (object)(int) value, (object)typeof (Duplex)));
                }
                this.duplex = value;
            }
        }

        /// <summary>
        /// Gets or sets the beginning page number for printing.
        /// </summary>
        public int FromPage
        {
            get { return this.fromPage; }
            set
            {
                // Only negatives are rejected; FromPage is not compared with ToPage, MinimumPage
                // or MaximumPage.
                if (value < 0)
                {
                    throw new ArgumentException(string.Format(StringTable.bbaj(1814252148), (object) StringTable.bbaj(1814252045), (object)value, (object)0));
                }
                this.fromPage = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum page number that is allowed to be selected.
        /// </summary>
        public int MaximumPage
        {
            get { return this.maximumPage; }
            set
            {
                // The page limits are not checked against each other or against FromPage and
                // ToPage.
                if (value < 0)
                {
                    throw new ArgumentException(string.Format(StringTable.bbaj(1814252148), (object) StringTable.bbaj(1814252060), (object)value, (object)0));
                }
                this.maximumPage = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum page number that is allowed to be selected in the From or
        /// To text boxes.
        /// </summary>
        public int MinimumPage
        {
            get { return this.minimumPage; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException(string.Format(StringTable.bbaj(1814252148), (object)StringTable.bbaj(1814252266), (object)value, (object)0));
                }
                this.minimumPage = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the output file when printing to a file.
        /// </summary>
        public string PrintFileName
        {
            get { return this.printFileName; }
            set
            {
                // Null and empty are both rejected, each with ArgumentNullException.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException(StringTable.bbaj(1814252280));
                }
                this.printFileName = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether all, the current page, or specific pages are
        /// printed.
        /// </summary>
        public PrintRange PrintRange
        {
            get { return this.printRange; }
            set
            {
                // Rejects any integer not named in PrintRange, so a cast from an unknown value
                // fails here.
                if (!Enum.IsDefined(typeof (PrintRange), value))
                {
                    throw new ArgumentException(string.Format(StringTable.bbaj(1814252317), (object) StringTable.bbaj(1814252244), (object)(int) value, (object) typeof (PrintRange)));
                }
                this.printRange = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the output is printed to a file instead of
        /// to a printer.
        /// </summary>
        public bool PrintToFile
        {
            get { return this.printToFile; }
            set { this.printToFile = value; }
        }

        /// <summary>
        /// Gets or sets the name of the printer to use.
        /// </summary>
        public string PrinterName
        {
            get { return this.printerName; }
            set
            {
                // Assigning any value, null included, marks the printer as explicitly chosen, so
                // ApplyNorneToettings copies it to the native settings.
                this.printerName = value;
                this.SetUsingDefaultPrinter(false);
            }
        }

        /// <summary>
        /// Gets or sets the printer URI.
        /// </summary>
        public System.Uri PrinterUri
        {
            get { return this.printerUri; }
            set
            {
                // The default-printer flag is cleared here too, even when the URI is null.
                this.SetUsingDefaultPrinter(false);
                this.printerUri = value;
            }
        }

        /// <summary>
        /// True only until PrinterName or PrinterUri is first assigned; nothing in this class sets
        /// it back.
        /// </summary>
        internal bool IsUsingDefaultPrinter()
        {
            return this.usingDefaultPrinter;
        }

        private void SetUsingDefaultPrinter(bool value)
        {
            this.usingDefaultPrinter = value;
        }

        /// <summary>
        /// Gets or sets the ending page number for printing.
        /// </summary>
        public int ToPage
        {
            get { return this.toPage; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException(string.Format(StringTable.bbaj(1814252148), (object) StringTable.bbaj(1814252197), (object)value, (object)0));
                }
                this.toPage = value;
            }
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that contains this <see cref="T:PrinterSettings"/>
        /// instance as a sequence of characters represented by the printer settings.
        /// </summary>
        public override string ToString()
        {
            // A null PrinterName formats as empty text, and Copies shows -1 when no count was set.
            return string.Format(StringTable.bbaj(1814252214), (object) this.PrinterName, (object) this.Copies,
                (object) this.Collate, (object) this.Duplex, (object) this.FromPage, (object) this.PrintFileName,
                (object) this.ToPage);
        }
    }
}
