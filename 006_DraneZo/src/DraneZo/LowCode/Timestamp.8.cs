/*
 * Adds a timestamped signature to each input PDF and writes the result to the output at the same
 * index. Process checks the options and then calls ProcessSingleItem once per index. Each item
 * opens its input and builds a detached PKCS#7 signer from the certificate stream and timestamp
 * server settings held in the options. It then signs the page given by PageNumber and saves to the
 * output stream. All items share one certificate stream, which is disposed only after the loop,
 * and only when the options opened it from a path.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    public sealed class Timestamp : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options), PluginResources.OptionsNull);

            if (options is not TimestampOptions timestampOptions)
                throw new InvalidOperationException(PluginResources.WrongOptionsType);

            // Both checks run before any stream is created. A blank server URL, a page number
            // below 1, or unequal input and output counts therefore fail without touching any
            // file. With zero inputs and zero outputs the loop is skipped and an empty container
            // is returned.
            ValidateSettings(timestampOptions);
            ValidateInputsOutputsCount(timestampOptions);

            var resultContainer = new ResultContainer();
            // If an item throws, the exception leaves Process and the results collected for
            // earlier items are not returned.
            try
            {
                for (int i = 0; i < timestampOptions.Inputs.Count; i++)
                {
                    ProcessSingleItem(timestampOptions, i, resultContainer);
                }
            }
            finally
            {
                // Runs once, after the loop ends or an item throws, because each item reads the
                // same certificate stream.
                DisposeStreams(timestampOptions);
            }

            return resultContainer;
        }

        private void ValidateInputsOutputsCount(TimestampOptions options)
        {
            if (options.Inputs.Count != options.Outputs.Count)
            {
                throw new PdfException(PluginResources.SrcDestMismatch);
            }
        }

        private void ValidateSettings(TimestampOptions options)
        {
            if (string.IsNullOrWhiteSpace(options.ServerUrl))
            {
                throw new PdfException(PluginResources.ServerUrlRequired);
            }

            if (options.PageNumber < 1)
            {
                throw new PdfException(PluginResources.InvalidPageNumber);
            }
        }

        private void ProcessSingleItem(TimestampOptions options, int index, ResultContainer resultContainer)
        {
            var destinationDataSource = options.Outputs[index];

            // This check runs before CreateOutputStream, so a null output entry never opens a
            // stream.
            if (destinationDataSource == null)
            {
                throw new PdfException(PluginResources.DestNull);
            }

            var destinationStream = options.CreateOutputStream(index);

            try
            {
                using var sourceStream = options.OpenInputStream(index);
                using var document = new Document(sourceStream);

                document.BindLicense(ConversionMode2.Timestamp);

                // A new signer is built for each item, but every one of them reads the same
                // certificate stream held by the options.
                var pksDetached = BuildPKCS7(options);

                using var signatureFacade = new Facades.PdfFileSignature(document);

                signatureFacade.Sign(
                    options.PageNumber,
                    options.SigReason,
                    options.SigContact,
                    options.SigLocation,
                    options.Visible,
                    options.Rectangle,
                    pksDetached);

                signatureFacade.Save(destinationStream);

                resultContainer.ResultCollection.Add(CreateResult(destinationDataSource, destinationStream));
            }
            finally
            {
                // Only file outputs are closed here. A stream output stays open because
                // CreateResult hands that same stream back inside a StreamResult.
                if (destinationDataSource.DataType == DataType.File)
                {
                    destinationStream?.Dispose();
                }
            }
        }

        private Forms.PKCS7Detached BuildPKCS7(TimestampOptions options)
        {
            var pfxStream = options.GetCertificateStream();
            var pfxPassword = options.GetPassword();

            var pksDetached = new Forms.PKCS7Detached(pfxStream, pfxPassword);

            pksDetached.TimestampSettings = new TimestampSettings(
                options.ServerUrl,
                options.BasicAuthCredentials,
                options.DigestHashAlgorithm);

            return pksDetached;
        }

        private IOperationResult CreateResult(IDataSource destinationDataSource, Stream resultStream)
        {
            // A file output is reported by its path and a stream output by the stream that was
            // written. Any other data type throws, but only after the signed document has already
            // been saved.
            switch (destinationDataSource.DataType)
            {
                case DataType.File:
                    return new FileResult(((FileDataSource)destinationDataSource).Path);
                case DataType.Stream:
                    return new StreamResult(resultStream);
                default:
                    throw new NotSupportedException(string.Format(PluginResources.WrongDataType, destinationDataSource.DataType));
            }
        }

        private void DisposeStreams(TimestampOptions options)
        {
            // This is true only for options built from a PFX path. A stream supplied by the caller
            // is left open for the caller to dispose.
            if (options.IsPfxFile())
            {
                if (options.GetCertificateStream() != null)
                {
                    options.GetCertificateStream().Dispose();
                }
            }
        }

        /// <summary>
        /// The plugin holds no resources, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
