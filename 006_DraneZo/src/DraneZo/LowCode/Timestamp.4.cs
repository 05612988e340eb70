using System;
using DraneZo.Facades;
using DraneZo.Forms;
using DraneZo.Plugins;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Plugin for time stamp operations.
    /// </summary>
    /// <example>
    /// <code>
    /// Timestamp plugin = new Timestamp();
    /// TimestampOptions options = new TimestampOptions("pfxPath", "Password");
    ///
    /// options.AddInput(new FileDataSource("sample1.pdf"));
    /// options.AddOutput(new FileDataSource("sample1_time1.pdf"));
    ///
    /// options.AddInput(new StreamDataSource("path_to_file"));
    /// options.AddOutput(new FileDataSource("path_to_file"));
    ///
    /// options.ServerUrl = "http://timestamp.url";
    /// ResultContainer result = plugin.Process(options);
    /// </code>
    /// </example>
    public sealed class Timestamp : IPlugin, IDisposable
    {
        /// <summary>
        /// Apply timestamp.
        /// </summary>
        /// <param name="options">An instance of <see cref="TimestampOptions"/> with information for timestamps.</param>
        /// <returns>A <see cref="ResultContainer" /> instance that contains the results of the operation that was performed.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="options"/> == null.</exception>
        /// <exception cref="InvalidOperationException">Argument is not the type <see cref="TimestampOptions"/>.</exception>
        /// <exception cref="NotSupportedException">Unsupported data type in data source.</exception>
        /// <exception cref="PdfException">Number of Inputs and Outputs does not match.</exception>
        /// <exception cref="PdfException">PageNumber parameter can not be less than 1.</exception>
        /// <exception cref="PdfException">ServerUrl parameter can not be empty or NULL.</exception>
        public ResultContainer Process(IPluginOptions options)
        {
            // Null is rejected first so callers get ArgumentNullException rather than the
            // InvalidOperationException a failed cast would give.
            if (options == null)
            {
                throw new ArgumentNullException("options", "An instance of TimestampOptions is expected.");
            }

            TimestampOptions processOptions = options as TimestampOptions;
            if (processOptions == null)
            {
                throw new InvalidOperationException("The 'IPluginOptions' passed in doesn't match with expected type - 'TimestampOptions'. Please pass the appropriate options.");
            }

            // Both checks run before any document is opened, so a bad option fails the whole call
            // and no output is written.
            ValidateOptions(processOptions);
            ValidateDataSources(processOptions);

            ResultContainer result = new ResultContainer();

            // Input i is always written to output i. ValidateDataSources has already made the
            // counts equal, so Outputs[i] exists for every i.
            try
            {
                for (int i = 0; i < processOptions.Inputs.Count; ++i)
                {
                    ApplyTimestamp(processOptions, i, result);
                }
            }
            finally
            {
                // The PFX stream is shared by every input, so it is released only once the loop
                // ends, whether or not every document was signed.
                DisposeResources(processOptions);
            }

            return result;
        }

        /// <summary>
        /// Inputs and outputs are paired by index, so the two lists must have the same length.
        /// </summary>
        private void ValidateDataSources(TimestampOptions options)
        {
            if (options.Inputs.Count != options.Outputs.Count)
            {
                throw new PdfException("Number of Inputs and Outputs does not match.");
            }
        }

        /// <summary>
        /// ServerUrl must hold non-whitespace text. PageNumber is 1-based, so 0 or a negative value
        /// is rejected.
        /// </summary>
        private void ValidateOptions(TimestampOptions options)
        {
            if (string.IsNullOrWhiteSpace(options.ServerUrl))
            {
                throw new PdfException("ServerUrl parameter can not be empty or NULL.");
            }

            if (options.PageNumber < 1)
            {
                throw new PdfException("PageNumber parameter can not be less than 1.");
            }
        }

        /// <summary>
        /// Signs and timestamps input index, writes it to the output with the same index, and adds
        /// one entry to result.
        /// </summary>
        private void ApplyTimestamp(TimestampOptions options, int index, ResultContainer result)
        {
            IDataSource source = options.Outputs[index];
            if (source == null)
            {
                throw new PdfException("Output parameter cannot be null.");
            }
            // Opened before the try so the finally block can close it even if reading or signing
            // the input fails.
            System.IO.Stream output = options.OpenOutputStream(index);
            try
            {
                using (var inputStream = options.OpenInputStream(index))
                {
                    using (var document = new Document(inputStream))
                    {
                        document.PreprocessLicense(ProcessingFlags.Timestamp);
                        // A new PKCS7Detached is built for each document, and all of them read the
                        // same PFX stream.
                        PKCS7Detached pkcs7 = CreatePKCS7(options);
                        using (PdfFileSignature signature = new PdfFileSignature(document))
                        {
                            signature.Sign(options.PageNumber, options.SigReason, options.SigContact, options.SigLocation, options.Visible, options.Rectangle, pkcs7);
                            signature.Save(output);
                        }
                    }
                }

                // The entry is added only after Save returns, so a document that fails adds no
                // result.
                result.ResultCollection.Add(CreateOperationResult(source, output));
            }
            finally
            {
                // File outputs are closed here. A Stream output goes back to the caller inside the
                // StreamResult, so it stays open.
                if (source.DataType == DataType.File && output != null)
                {
                    output.Dispose();
                }
            }
        }

        private PKCS7Detached CreatePKCS7(TimestampOptions options)
        {
            PKCS7Detached pkcs7;
            // Without a PFX, the signature is built from the timestamp settings alone. With one,
            // the certificate signs and the server timestamp is attached.
            if (options.GetPfxStream() == null)
            {
                pkcs7 = new PKCS7Detached(new TimestampSettings(options.ServerUrl, options.BasicAuthCredentials, options.DigestHashAlgorithm));
            }
            else
            {
                pkcs7 = new PKCS7Detached(options.GetPfxStream(), options.GetPfxPassword())
                {
                    TimestampSettings = new TimestampSettings(options.ServerUrl, options.BasicAuthCredentials, options.DigestHashAlgorithm),
                };
            }

            return pkcs7;
        }

        /// <summary>
        /// Only File and Stream outputs produce a result. Any other DataType throws here, after the
        /// document has already been saved to the output.
        /// </summary>
        private IOperationResult CreateOperationResult(IDataSource source, System.IO.Stream output)
        {
            switch (source.DataType)
            {
                case DataType.File:
                    return new FileResult(((FileDataSource)source).Path);

                case DataType.Stream:
                    return new StreamResult(output);

                default:
                    throw new NotSupportedException(string.Format("Unsupported data type - '{0}' in data source. Only 'FileDataSource' and 'StreamDataSource' are supported.", source.DataType));
            }
        }

        private void DisposeResources(TimestampOptions options)
        {
            // Only a stream the options opened from pfxPath is disposed here. A stream passed in
            // by the caller is left open for the caller to close.
            if (options.IsPfxFromFile())
            {
                if (options.GetPfxStream() != null)
                {
                    options.GetPfxStream().Dispose();
                }
            }
        }

        /// <summary>Releases all resources used by the specific <see cref="T:DraneZo.LowCode.Timestamp"></see> class instance.</summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Provides options which can be used for applying signatures (timestamps).
    /// </summary>
    /// <example>
    /// <code>
    /// Timestamp plugin = new Timestamp();
    /// TimestampOptions options = new TimestampOptions("sample.pfx", "Password");
    ///
    /// options.AddInput(new FileDataSource("sample1.pdf"));
    /// options.AddOutput(new FileDataSource("sample1_time1.pdf"));
    ///
    /// options.AddInput(new StreamDataSource("path_to_file"));
    /// options.AddOutput(new FileDataSource("path_to_file"));
    ///
    /// options.ServerUrl = "http://timestamp.url";
    /// ResultContainer result = plugin.Process(options);
    /// </code>
    /// </example>
    public sealed class TimestampOptions : PdfConverterOptions
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used. CreatePKCS7 then builds a
        /// timestamp-only signature.
        /// </summary>
        private readonly System.IO.Stream pfxStream;
        private readonly string password;
        /// <summary>
        /// True only when this instance opened pfxStream itself from a path.
        /// </summary>
        private readonly bool disposePFXStream;
        private string serverUrl;
        private string basicAuthCredentials;
        private DigestHashAlgorithm digestHashAlgorithm;
        private int pageNumber;
        private string sigReason;
        private string sigContact;
        private string sigLocation;
        private bool visible;
        private System.Drawing.Rectangle rectangle;

        /// <summary>
        /// Initializes a new instance of the <see cref="TimestampOptions"/> class.
        /// </summary>
        /// <param name="pfxPath">Path to the PFX certificate file.</param>
        /// <param name="password">Password required for accessing certificate.</param>
        /// <exception cref="ArgumentException">pfxPath is NULL or empty.</exception>
        public TimestampOptions(string pfxPath, string password) : this()
        {
            if (string.IsNullOrEmpty(pfxPath))
            {
                throw new ArgumentException("Parameter 'pfxPath' can not be NULL or empty.");
            }
            // FileShare.Read lets other readers open the same file. The file stays open until
            // Timestamp.Process disposes the stream.
            this.pfxStream = new System.IO.FileStream(pfxPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            this.password = password;
            this.disposePFXStream = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimestampOptions"/> class.
        /// </summary>
        /// <param name="pfxStream">Stream containing PFX certificate.</param>
        /// <param name="password">Password required for accessing certificate.</param>
        /// <exception cref="ArgumentNullException">pfxStream is NULL.</exception>
        public TimestampOptions(System.IO.Stream pfxStream, string password) : this()
        {
            if (pfxStream == null)
            {
                throw new ArgumentNullException("pfxStream");
            }
            this.pfxStream = pfxStream;
            this.password = password;
            this.disposePFXStream = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimestampOptions"/> class.
        /// </summary>
        public TimestampOptions()
        {
            // 1 is the lowest page number ValidateOptions accepts. ServerUrl is not set here and
            // must be assigned before Process.
            PageNumber = 1;
            SigReason = string.Empty;
            SigContact = string.Empty;
            SigLocation = string.Empty;
            Visible = false;
            // Default signature box: x 100, y 100, width 200, height 100.
            Rectangle = new System.Drawing.Rectangle(100, 100, 200, 100);
            DigestHashAlgorithm = DigestHashAlgorithm.Sha256;
        }

        internal System.IO.Stream GetPfxStream()
        {
            return this.pfxStream;
        }

        internal string GetPfxPassword()
        {
            return this.password;
        }

        /// <summary>
        /// Reports the same flag that decides whether Timestamp disposes the PFX stream.
        /// </summary>
        internal bool IsPfxFromFile()
        {
            return this.disposePFXStream;
        }

        /// <summary>
        /// Gets or sets the Time Stamp server URL.
        /// </summary>
        public string ServerUrl
        {
            get { return this.serverUrl; }
            set { this.serverUrl = value; }
        }

        /// <summary>
        /// Gets or sets the basic auth credentials.
        /// </summary>
        public string BasicAuthCredentials
        {
            get { return this.basicAuthCredentials; }
            set { this.basicAuthCredentials = value; }
        }

        /// <summary>
        /// Gets or sets the digest hash algorithm for timestamp request.
        /// </summary>
        public DigestHashAlgorithm DigestHashAlgorithm
        {
            get { return this.digestHashAlgorithm; }
            set { this.digestHashAlgorithm = value; }
        }

        /// <summary>
        /// Gets or sets the page number.
        /// </summary>
        public int PageNumber
        {
            get { return this.pageNumber; }
            set { this.pageNumber = value; }
        }

        /// <summary>
        /// Gets or sets the signature reason.
        /// </summary>
        public string SigReason
        {
            get { return this.sigReason; }
            set { this.sigReason = value; }
        }

        /// <summary>
        /// Gets or sets the signature contact.
        /// </summary>
        public string SigContact
        {
            get { return this.sigContact; }
            set { this.sigContact = value; }
        }

        /// <summary>
        /// Gets or sets the signature location.
        /// </summary>
        public string SigLocation
        {
            get { return this.sigLocation; }
            set { this.sigLocation = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether '<see cref="Visible" />'.
        /// </summary>
        public bool Visible
        {
            get { return this.visible; }
            set { this.visible = value; }
        }

        /// <summary>
        /// Gets or sets rectangle.
        /// </summary>
        public System.Drawing.Rectangle Rectangle
        {
            get { return this.rectangle; }
            set { this.rectangle = value; }
        }

        /// <summary>
        /// The operation name.
        /// </summary>
        public override string OperationName
        {
            get { return "Timestamp"; }
        }
    }
}
