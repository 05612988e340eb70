/*
 * Timestamp-signs each input PDF and writes it to the output at the same index, collecting one
 * result per document. Process checks the options type and validates them, then calls SignDocument
 * for each index. SignDocument opens the input and output and builds a PKCS7Detached signature
 * with timestamp-server settings through CreateSignatureImpo. It then signs, saves and records the
 * output through CreateOutputResult. The certificate stream held by the options is shared by every
 * document and is closed once at the end, and only when the options opened it from a path.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using DraneZo;
using DraneZo.Facades;
using DraneZo.Forms;
using DraneZo.LowCode;
using Document = DraneZo.Document;
using System.IO;


namespace DraneZo.LowCode
{
    public sealed class Timestamp : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options is null)
                throw new ArgumentNullException(nameof(options), Plugin.InvalidOperationExceptionText);
            if (options is not TimestampOptions timestampOptions)
                throw new InvalidOperationException(Plugin.InvalidOperationExceptionText);

            // Validation runs before any stream is opened, so bad options throw without touching
            // any input or output.
            ValidateOptions(timestampOptions);
            
            var result = new ResultContainer();
            try
            {
                for (int i = 0; i < timestampOptions.Inputs.Count; i++)
                {
                    SignDocument(timestampOptions, i, result);
                }
            }
            finally
            {
                // This runs in a finally block, so a certificate file opened by the options is
                // released even when a document fails partway; documents after a failing one are
                // not attempted.
                CleanUpTimeStampFacilityStream(timestampOptions);
            }
            
            return result;
        }

        #region private
        private void ValidateOptions(TimestampOptions options)
        {
            // Whitespace-only URLs are rejected as well as null or empty ones.
            if (string.IsNullOrWhiteSpace(options.ServerUrl))
            {
                throw new PdfException(ExceptionMessages.TimeStampServerUrlNotSet);
            }
            
            // Page numbers start at 1; the options default to 1, so 0 or negative values come only
            // from the caller.
            if (options.PageNumber < 1)
            {
                throw new PdfException(ExceptionMessages.NeedToSelectPageForAppearance);
            }

            // SignDocument pairs Inputs[i] with Outputs[i], so the two counts must match exactly.
            if (options.Inputs.Count != options.Outputs.Count)
            {
                throw new PdfException(ExceptionMessages.OutputCountDoesNotMatchInputCount);
            }
        }

        private void SignDocument(TimestampOptions options, int index, ResultContainer result)
        {
            var outputSource = options.Outputs[index];
            if (outputSource is null)
                throw new PdfException(ExceptionMessages.OutputCantBeNull);

            // The output is opened outside the using blocks because stream outputs must stay open
            // for the StreamResult handed back to the caller.
            Stream output = options.OpenOutputStream(index);
            try
            {
                using (Stream input = options.OpenInputStream(index))
                using (Document inputDocument = new Document(input))
                {
                    inputDocument.AddLowCodeUsageInfo(CachedResource.Timestamp);
                    var signature = CreateSignatureImpo(options);

                    using PdfFileSignature pdfSigner = new PdfFileSignature(inputDocument);
                    pdfSigner.Sign(options.PageNumber, options.SigReason, options.SigContact, options.SigLocation, options.Visible,
                        options.Rectangle, signature);
                    pdfSigner.Save(output);
                }

                // The result is added only after saving succeeds; a source that is neither File
                // nor Stream throws NotSupportedException here, after the document was already
                // written.
                result.ResultCollection.Add(CreateOutputResult(outputSource, output));
            }
            finally
            {
                // Only file outputs are closed here; stream outputs stay open and pass to the
                // caller through the StreamResult.
                if (outputSource.DataType == DataType.File && output != null)
                    output.Dispose();
            }
        }

        private PKCS7Detached CreateSignatureImpo(TimestampOptions options)
        {
            var pfxStream = options.GetPfxStream();
            // A new signature object is built for every document, but all of them read from the
            // same certificate stream held by the options.
            PKCS7Detached signature = new PKCS7Detached(pfxStream, options.GetPfxPassword())
            {
                TimestampSettings = new TimestampSettings(options.ServerUrl,
                    options.BasicAuthCredentials, options.DigestHashAlgorithm)
            };
            return signature;
        }

        
        private IOperationResult CreateOutputResult(IDataSource source, Stream stream)
        {
            switch (source.DataType)
            {
                case DataType.File:
                    return new FileResult(((FileDataSource)source).Path);
                case DataType.Stream:
                    return new StreamResult(stream);
                default:
                    throw new NotSupportedException(string.Format(ExceptionMessages.OutputNotSupported, source.DataType));
            }
        }

        private void CleanUpTimeStampFacilityStream(TimestampOptions options)
        {
            // Streams passed in by the caller are left open; only the FileStream created by the
            // path constructor is disposed.
            if (!options.IsFileBased())
                return;
            options.GetPfxStream()?.Dispose();
        }

        public void Dispose()
        {
        }

        #endregion

    }
}
