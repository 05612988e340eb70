/*
 * Adds a timestamped signature to each PDF input and saves the result to the output at the same
 * index. Process first validates the options. For each index it opens the input, builds a
 * PKCS7Detached signature from the TSA settings and from a PFX certificate when one is set, signs
 * the chosen page through PdfFileSignature, and records a file or stream result. A PFX stream that
 * the options opened from a path is disposed in a finally block once every input has been handled
 * or one has failed.
 */
using System;
using System.Drawing;
using DraneZo.Facades;
using System.Security.Cryptography.X509Certificates;
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    public sealed class Timestamp : IPlugin, IDisposable
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options), "options is null.");

            var timestampOptions = options as TimestampOptions;

            if (timestampOptions == null)
                throw new InvalidOperationException("Options must be of TimestampOptions type.");

            // Both checks run before any stream is opened. An empty TSA URL, a page number below
            // 1, or unequal Inputs and Outputs counts therefore fails without anything being
            // written.
            this.CheckOptions(timestampOptions);
            this.CheckInputOutput(timestampOptions);

            var resultContainer = new ResultContainer();

            try
            {
                // Inputs are handled in order. An exception on one stops the loop and propagates,
                // so the results gathered for earlier indexes are not returned.
                for (var i = 0; i < timestampOptions.Inputs.Count; i++)
                {
                    this.ProcessDataSource(timestampOptions, i, resultContainer);
                }
            }
            finally
            {
                // Runs even when signing throws, so a PFX file opened by the options is released
                // either way; a PFX stream supplied by the caller is left open.
                this.ReleaseResources(timestampOptions);
            }

            return resultContainer;
        }

        private void CheckInputOutput(TimestampOptions options)
        {
            if (options.Inputs.Count != options.Outputs.Count)
                throw new PdfException("Inputs and Outputs should have same size.");
        }

        private void CheckOptions(TimestampOptions options)
        {
            if (string.IsNullOrWhiteSpace(options.ServerUrl))
                throw new PdfException("TSA server URL must be specified.");

            if (options.PageNumber < 1)
                throw new PdfException("Page number must be greater than 0.");
        }

        private void ProcessDataSource(TimestampOptions options, int index, ResultContainer container)
        {
            var output = options.Outputs[index];
            if (output == null)
            {
                throw new PdfException("Output can't be null.");
            }

            // Opened before the try so that the finally can see it. Only file outputs are disposed
            // there; a stream output stays open for the caller.
            var outputValue = options.OpenOutputStream(index);
            try
            {
                using (var input = options.OpenInputStream(index))
                using (var document = new Document(input))
                {
                    document.FixImages(DocumentOption.Timestamp);

                    // A new signature object is built for each document rather than shared across
                    // iterations.
                    var signature = CreateSignature(options);

                    using (var fileSignature = new PdfFileSignature(document))
                    {
                        fileSignature.Sign(options.PageNumber, options.SigReason, options.SigContact, options.SigLocation, options.Visible, options.Rectangle, signature);
                        fileSignature.Save(outputValue);
                    }
                }

                container.ResultCollection.Add(this.CreateResult(output, outputValue));
            }
            finally
            {
                if (output.DataType == DataType.File && outputValue != null)
                    outputValue.Dispose();
            }
        }

        /// <summary>
        /// Without a PFX stream, the signature carries only the timestamp settings. With one, the
        /// certificate stream and password are used and the same server URL, credentials and digest
        /// algorithm are attached.
        /// </summary>
        private DraneZo.Forms.PKCS7Detached CreateSignature(TimestampOptions options)
        {
            if (options.GetPfxStream() == null)
                return new DraneZo.Forms.PKCS7Detached(new TimestampSettings(options.ServerUrl, options.BasicAuthCredentials, options.DigestHashAlgorithm));

            return new DraneZo.Forms.PKCS7Detached(options.GetPfxStream(), options.GetPfxPassword())
            {
                TimestampSettings = new TimestampSettings(options.ServerUrl, options.BasicAuthCredentials, options.DigestHashAlgorithm)
            };
        }

        private IOperationResult CreateResult(IDataSource source, System.IO.Stream outputValue)
        {
            switch (source.DataType)
            {
                case DataType.File:
                    return new FileResult(((FileDataSource) source).Path);
                case DataType.Stream:
                    return new StreamResult(outputValue);
            }

            throw new NotSupportedException(string.Format("Not suppoted {0} DataType.", source.DataType));
        }

        private void ReleaseResources(TimestampOptions options)
        {
            if (options.IsPfxFromFile() && options.GetPfxStream() != null)
            {
                options.GetPfxStream().Dispose();
            }
        }

        public void Dispose()
        {
            
        }
    }
}
