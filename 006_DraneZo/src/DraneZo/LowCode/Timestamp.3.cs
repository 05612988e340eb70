/*
 * Signs each input PDF using a PKCS7Detached signer that carries timestamp settings for the
 * configured server, and writes the result to the output at the same index. Process checks the
 * options type, validates the server URL, page number and input/output counts, then calls
 * ApplyTimestamp once per index. ApplyTimestamp opens the output, loads the input into a Document,
 * signs and saves it, and records a result. The certificate stream held by the options is passed
 * to the signer for every input and released by CloseStreams after the loop.
 */
namespace DraneZo.LowCode
{
    using System;
    using System.IO;
    using DraneZo.Facades;
    using DraneZo.Forms;

    /// <summary>
    /// Timestamp plugin.
    /// </summary>
    public sealed class Timestamp : IPlugin
    {
        /// <inheritdoc />
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options), ExceptionMessages.OptionMustBeProvided);
            }

            TimestampOptions timestampOptions;
            // A null options object has already thrown ArgumentNullException above; any other
            // non-null type than TimestampOptions throws InvalidOperationException before any
            // stream is opened.
            if (!(options is TimestampOptions))
            {
                throw new InvalidOperationException(ExceptionMessages.UnsupportedOptionMessage);
            }
            else
            {
                timestampOptions = options as TimestampOptions;
            }

            // Both checks run before the loop, so a blank or whitespace ServerUrl, a PageNumber of
            // 0 or less, or unequal Inputs and Outputs counts throws before any output is opened.
            this.ValidateProperties(timestampOptions);
            this.ValidateInputs(timestampOptions);

            var result = new ResultContainer();
            try
            {
                // Inputs are handled in order; if one throws, the exception leaves Process,
                // outputs already written for earlier indexes remain, and no result container is
                // returned.
                for (var i = 0; i < timestampOptions.Inputs.Count; i++)
                {
                    this.ApplyTimestamp(timestampOptions, i, result);
                }
            }
            finally
            {
                // The certificate stream is shared by every input, so it is closed only once the
                // loop ends, whether or not every input was signed. Only a stream this library
                // opened from a pfx path is closed; a caller's stream stays open.
                this.CloseStreams(timestampOptions);
            }

            return result;
        }

        private void ValidateInputs(TimestampOptions timestampOptions)
        {
            if (timestampOptions.Inputs.Count != timestampOptions.Outputs.Count)
            {
                throw new PdfException(ExceptionMessages.NumberOfInputsAndOutputsMustBeEqual);
            }
        }

        private void ValidateProperties(TimestampOptions timestampOptions)
        {
            if (string.IsNullOrWhiteSpace(timestampOptions.ServerUrl))
            {
                throw new PdfException(ExceptionMessages.TimestampServerNotSpecified);
            }

            if (timestampOptions.PageNumber <= 0)
            {
                throw new PdfException(ExceptionMessages.TimestampSignaturePageNumberNegative);
            }
        }

        private void ApplyTimestamp(TimestampOptions timestampOptions, int index, ResultContainer result)
        {
            var outputDataSource = timestampOptions.Outputs[index];
            if (outputDataSource == null)
            {
                throw new PdfException(ExceptionMessages.OutputCouldNotBeNull);
            }

            // The output is opened before the input, so the outer finally also runs when opening,
            // loading or signing the input fails.
            var outputStream = timestampOptions.OpenOutputStream(index);
            try
            {
                // Declared null outside the try so the finally skips disposal when OpenInputStream
                // itself throws.
                Stream inputStream = null;
                try
                {
                    inputStream = timestampOptions.OpenInputStream(index);
                    using (var doc = new Document(inputStream))
                    {
                        doc.ConvertToPdf17IfRequired(ProcessingLevel.Timestamp);
                        // A new signer is built for each input from the same options, including
                        // the shared certificate stream.
                        PKCS7Detached pkcs = this.GetPKCS(timestampOptions);
                        using (var pdfSignature = new PdfFileSignature(doc))
                        {
                            pdfSignature.Sign(
                                timestampOptions.PageNumber,
                                timestampOptions.SigReason,
                                timestampOptions.SigContact,
                                timestampOptions.SigLocation,
                                timestampOptions.Visible,
                                timestampOptions.Rectangle,
                                pkcs);
                            pdfSignature.Save(outputStream);
                        }
                    }
                }
                finally
                {
                    inputStream?.Dispose();
                }

                // A result is added only after Save returned and the input was disposed.
                result.ResultCollection.Add(this.CreateTimestampResult(outputDataSource, outputStream));
            }
            finally
            {
                // File outputs are closed here; a stream output stays open because the
                // StreamResult hands that same stream back to the caller.
                if (outputDataSource.DataType == DataType.File)
                {
                    outputStream?.Dispose();
                }
            }
        }

        private PKCS7Detached GetPKCS(TimestampOptions timestampOptions)
        {
            PKCS7Detached pkcs;
            // With a certificate stream, the signer is built from the pfx stream and password and
            // receives the timestamp settings as a property; without one, it is built from the
            // timestamp settings alone, as with options made by the parameterless constructor.
            if (timestampOptions.GetPfxStream() != null)
            {
                pkcs = new PKCS7Detached(timestampOptions.GetPfxStream(), timestampOptions.GetPfxPassword())
                {
                    TimestampSettings =
                new TimestampSettings(
                    timestampOptions.ServerUrl,
                    timestampOptions.BasicAuthCredentials,
                    timestampOptions.DigestHashAlgorithm),
                };
            }
            else
            {
                pkcs = new PKCS7Detached(
                new TimestampSettings(
                    timestampOptions.ServerUrl,
                    timestampOptions.BasicAuthCredentials,
                    timestampOptions.DigestHashAlgorithm));
            }

            return pkcs;
        }

        private IOperationResult CreateTimestampResult(IDataSource dataSource, Stream outputStream)
        {
            switch (dataSource.DataType)
            {
                case DataType.File:
                    return new FileResult(((FileDataSource)dataSource).Path);
                case DataType.Stream:
                    return new StreamResult(outputStream);
                default:
                    // Any other data type throws, after the signed document has already been saved
                    // to the output stream.
                    throw new NotSupportedException(string.Format(ExceptionMessages.UnknownDataType, dataSource.DataType));
            }
        }

        private void CloseStreams(TimestampOptions timestampOptions)
        {
            // Only options created from a pfx path report ownership, so a stream passed in by the
            // caller is never disposed here.
            if (timestampOptions.IsPfxStreamOwned() && timestampOptions.GetPfxStream() != null)
            {
                timestampOptions.GetPfxStream().Dispose();
            }
        }

        /// <inheritdoc/>
        public void Dispose()
        {
        }
    }
}
