/*
 * Signs and timestamps PDFs in a batch. Process accepts only TimestampOptions and validates them
 * before any stream is opened. Each input is then paired by index with its output: the PDF is
 * loaded, signed with a detached PKCS7 signature that carries the timestamp server settings, and
 * saved. Every input reuses the one certificate stream held by the options, which is disposed once
 * after the loop, and only when the options opened it from a file path. File outputs are closed
 * per input, while stream outputs are handed back open inside their StreamResult.
 */
using System;
using DraneZo.Forms;
using System.IO;
using DraneZo.Facades;

namespace DraneZo.LowCode
{

    /// <summary>
    /// Represents a timestamp plugin.
    /// </summary>
    public sealed class Timestamp : IPlugin
    {
        /// <summary>
        /// Processes the specified options.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"><param name="options" /> is <see langword="null"/>.</exception>
        /// <exception cref="System.InvalidOperationException">Only timestamp plugin is supported.</exception>
        public ResultContainer Process(IPluginOptions options)
        {
            // The null check comes before the cast, so a null argument gives ArgumentNullException
            // rather than the "only timestamp" error.
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options), (string)null);
            }

            var timestampOptions = options as TimestampOptions;
            if (timestampOptions == null)
            {
                throw new InvalidOperationException("Only timestamp plugin is supported.");
            }

            // Checks run before any stream opens; for example, three inputs with two outputs
            // throws here without touching a file.
            Validate(timestampOptions);

            var container = new ResultContainer();
            try
            {
                // Index i pairs Inputs[i] with Outputs[i], so results come back in input order; an
                // exception on one input ends the loop and the container is never returned.
                for (var i = 0; i < timestampOptions.Inputs.Count; i++)
                {
                    ProcessSingleInput(timestampOptions, i, container);
                }
            }
            finally
            {
                // Runs whether or not every input succeeds, so the certificate stream is released
                // even if one input throws.
                DisposeSignature(timestampOptions);
            }
            return container;
        }

        private void Validate(TimestampOptions options)
        {
            if (string.IsNullOrWhiteSpace(options.ServerUrl))
            {
                throw new PdfException("SourceUrl may not be null");
            }
            if (options.PageNumber < 1)
            {
                throw new PdfException("Page number should be >= 1.");
            }
            if (options.Inputs.Count != options.Outputs.Count)
            {
                throw new PdfException("Count of inputs and outputs mismatches.");
            }
        }

        private void ProcessSingleInput(TimestampOptions options, int index, ResultContainer container)
        {
            var outputDataSource = options.Outputs[index];
            if (outputDataSource == null)
            {
                throw new PdfException("Output source can't be null.");
            }

            // The output stream is opened first, so the finally below can release a file output
            // even when loading or signing the input fails.
            var outputStream = options.OpenOutputStream(index);
            try
            {
                using (var docStream = options.OpenInputStream(index))
                using (var document = new Document(docStream))
                {
                    document.RemoveIncremental(ProcessingFlags.SignatureCleanup);
                    // A new PKCS7Detached is built per input, but every one reads the same
                    // certificate stream object from the options.
                    var timestamp = CreateTimestamp(options);
                    using (var digitalSign = new PdfFileSignature(document))
                    {
                        digitalSign.Sign(
                            options.PageNumber,
                            options.SigReason,
                            options.SigContact,
                            options.SigLocation,
                            options.Visible,
                            options.Rectangle,
                            timestamp);
                        digitalSign.Save(outputStream);
                    }
                }

                // A result is recorded only after the save completes without throwing.
                container.ResultCollection.Add(CreateResult(outputDataSource, outputStream));
            }
            finally
            {
                // Stream outputs are left open because CreateResult hands the same stream back to
                // the caller.
                if (outputDataSource.DataType == DataType.File)
                {
                    outputStream?.Dispose();
                }
            }
        }

        /// <summary>
        /// With no certificate stream, the signature is built from the timestamp settings alone;
        /// otherwise it uses the PFX stream and password and gets the same server URL, credentials
        /// and digest algorithm attached.
        /// </summary>
        private PKCS7Detached CreateTimestamp(TimestampOptions options)
        {
            if (options.GetCertificateStream() == null)
            {
                return new PKCS7Detached(new TimestampSettings(
                    options.ServerUrl, 
                    options.BasicAuthCredentials, 
                    options.DigestHashAlgorithm));
            }

            return new PKCS7Detached(options.GetCertificateStream(), options.GetCertificatePassword())
            {
                TimestampSettings = new TimestampSettings(
                    options.ServerUrl, 
                    options.BasicAuthCredentials, 
                    options.DigestHashAlgorithm)
            };
        }

        /// <summary>
        /// A file output yields its path and a stream output yields the written stream itself; any
        /// other DataType throws.
        /// </summary>
        private IOperationResult CreateResult(IDataSource outputDataSource, Stream outputStream)
        {
            switch (outputDataSource.DataType)
            {
                case DataType.File:
                    return new FileResult(((FileDataSource)outputDataSource).Path);
                case DataType.Stream:
                    return new StreamResult(outputStream);
            }

            throw new NotSupportedException(string.Format("You shouldn't see this exception. Please, contact support with this case. Type: {0}", outputDataSource.DataType));
        }

        /// <summary>
        /// Only a stream that the options opened from a path is disposed here; a stream the caller
        /// passed in is left for the caller to close.
        /// </summary>
        private void DisposeSignature(TimestampOptions options)
        {
            if (!options.IsPfxFromPath())
            {
                return;
            }

            if (options.GetCertificateStream() == null)
            {
                return;
            }

            options.GetCertificateStream().Dispose();
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
