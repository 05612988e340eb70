using System;
using System.Drawing;
using System.IO;
using DraneZo.Forms;

namespace DraneZo.LowCode;

/// <summary>
/// Provides a low-code implementation for adding timestamps to PDF documents.
/// </summary>
public sealed class Timestamp : IPlugin
{
    /// <summary>
    /// Executes the timestamping operation.
    /// </summary>
    /// <param name="options">The configured timestamp options.</param>
    /// <returns>A container with operation results.</returns>
    public ResultContainer Process(IPluginOptions options)
    {
        // The options must be a TimestampOptions instance; any other IPluginOptions type is
        // rejected before any stream is opened.
        TimestampOptions? timestampOptions;

        if (options == null)
        {
            throw new ArgumentNullException(nameof(options), PluginMessages.ErrorParameterCantBeNull);
        }

        timestampOptions = options as TimestampOptions;
        if (timestampOptions == null)
        {
            throw new InvalidOperationException(PluginMessages.UnsupportedOptionsType);
        }

        // Both checks run before the loop, so a bad server URL, page number or input/output count
        // fails before any output is written.
        this.ValidateOptions(timestampOptions);
        this.ValidateInputOutputMapping(timestampOptions);

        ResultContainer result = new ResultContainer();

        // Input i is always written to output i; the mapping check above guarantees Outputs has an
        // entry for every index.
        try
        {
            for (int i = 0; i < timestampOptions.Inputs.Count; i++)
            {
                this.ProcessApplyTimestampOperation(timestampOptions, i, result);
            }
        }
        finally
        {
            // Disposes the PFX stream only when these options opened it from a path. A stream passed
            // in by the caller stays open for the caller to reuse or close.
            this.CleanupOptions(timestampOptions);
        }

        return result;
    }

    /// <summary>
    /// Validates a one-to-one input/output mapping for timestamping.
    /// </summary>
    /// <param name="timestampOptions">The timestamp options.</param>
    private void ValidateInputOutputMapping(TimestampOptions timestampOptions)
    {
        // Timestamping is strictly one-to-one, so equal counts are required, including zero and
        // zero, which yields an empty result.
        if (timestampOptions.Inputs.Count != timestampOptions.Outputs.Count)
        {
            throw new PdfException(PluginMessages.DifferentNumberOfInputsAndOutputs);
        }
    }

    /// <summary>
    /// Validates timestamp options.
    /// </summary>
    /// <param name="timestampOptions">The timestamp options.</param>
    private void ValidateOptions(TimestampOptions timestampOptions)
    {
        if (string.IsNullOrWhiteSpace(timestampOptions.ServerUrl))
        {
            throw new PdfException(PluginMessages.MissingServerUrl);
        }

        // Page numbers are 1-based, so 0 and negative values are rejected here rather than inside
        // the signing call.
        if (timestampOptions.PageNumber < 1)
        {
            throw new PdfException(PluginMessages.PageIndexOutOfRange);
        }
    }

    /// <summary>
    /// Applies timestamp signing to a single input/output pair.
    /// </summary>
    /// <param name="timestampOptions">The timestamp options.</param>
    /// <param name="index">The item index.</param>
    /// <param name="result">The result container.</param>
    private void ProcessApplyTimestampOperation(TimestampOptions timestampOptions, int index, ResultContainer result)
    {
        IDataSource outputDataSource = timestampOptions.Outputs[index];

        if (outputDataSource == null)
        {
            throw new PdfException(PluginMessages.OutputDatasourceIsNull);
        }

        // The output stream is opened before the input and outside the using blocks. A stream
        // output must outlive this method because the StreamResult hands it back to the caller.
        Stream outputStream = timestampOptions.OpenOutputStream(index);

        try
        {
            using (Stream inputStream = timestampOptions.OpenInputStream(index))
            using (Document document = new Document(inputStream))
            {
                document.ExtendSDKUsage(CacheEntry.Timestamp);
                // A new signature object is built for each document, so every item makes its own
                // timestamp request.
                PKCS7Detached signature = this.CreateSignature(timestampOptions);
                DraneZo.Facades.PdfFileSignature fileSignature = new DraneZo.Facades.PdfFileSignature(document);
                try
                {
                    fileSignature.Sign(
                        timestampOptions.PageNumber,
                        timestampOptions.SigReason,
                        timestampOptions.SigContact,
                        timestampOptions.SigLocation,
                        timestampOptions.Visible,
                        timestampOptions.Rectangle,
                        signature);

                    fileSignature.Save(outputStream);
                }
                finally
                {
                    // The facade is disposed before the document it wraps leaves its using block.
                    fileSignature.Dispose();
                }
            }

            // The result is recorded only after Save has returned, so a failed item adds nothing.
            result.ResultCollection.Add(GetResultFromDataSource(outputDataSource, outputStream));
        }
        finally
        {
            // Only file outputs are closed here; stream outputs stay open for the returned
            // StreamResult.
            if (outputDataSource.DataType == DataType.File && outputStream != null)
            {
                outputStream.Dispose();
            }
        }
    }

    /// <summary>
    /// Creates a detached signature configured for timestamping.
    /// </summary>
    /// <param name="timestampOptions">The timestamp options.</param>
    /// <returns>The configured signature.</returns>
    private PKCS7Detached CreateSignature(TimestampOptions timestampOptions)
    {
        TimestampSettings timestampSettings =
            new TimestampSettings(timestampOptions.ServerUrl, timestampOptions.BasicAuthCredentials, timestampOptions.DigestHashAlgorithm);

        // Without a PFX the signature carries only the server timestamp. With one, it also signs
        // with that certificate and attaches the same timestamp settings.
        if (timestampOptions.GetPfxStream() == null)
        {
            return new PKCS7Detached(timestampSettings);
        }

        return new PKCS7Detached(timestampOptions.GetPfxStream(), timestampOptions.GetPfxPassword())
        {
            TimestampSettings = timestampSettings
        };
    }

    /// <summary>
    /// Creates an operation result object from a data source.
    /// </summary>
    /// <param name="dataSource">The data source.</param>
    /// <param name="stream">The output stream.</param>
    /// <returns>The operation result.</returns>
    /// <exception cref="NotSupportedException">Thrown if the data type is unsupported.</exception>
    private IOperationResult GetResultFromDataSource(IDataSource dataSource, Stream stream)
    {
        switch (dataSource.DataType)
        {
            case DataType.File:
                // A File data type is taken to be a FileDataSource; the cast throws
                // InvalidCastException otherwise.
                return new FileResult(((FileDataSource)dataSource).Path);
            case DataType.Stream:
                return new StreamResult(stream);
            default:
                throw new NotSupportedException(string.Format(PluginMessages.UnsupportedDataTypeErrorMessage, dataSource.DataType));
        }
    }

    /// <summary>
    /// Cleans up resources owned by timestamp options.
    /// </summary>
    /// <param name="timestampOptions">The timestamp options.</param>
    private void CleanupOptions(TimestampOptions timestampOptions)
    {
        if (timestampOptions.IsFileBased() && timestampOptions.GetPfxStream() != null)
        {
            timestampOptions.GetPfxStream().Dispose();
        }
    }

    /// <summary>
    /// Releases all resources used by the current instance of the <see cref="Timestamp"/> class.
    /// </summary>
    public void Dispose()
    {
    }
}
