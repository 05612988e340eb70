/*
 * Timestamps PDF documents by signing each input with a detached PKCS#7 signature that carries
 * timestamp-server settings, and writes each result to the output at the same index. Process
 * checks the server URL and page number, then checks that the input and output counts match, all
 * before any document is opened. It then runs ProcessSingle for each index and, in a finally
 * block, lets FinalProcess close a certificate stream that the options opened from a path.
 * CreatePkcs7 builds the signature object for each document, and GetResult turns each output
 * source into a file or stream result.
 */
using System;
using System.IO;
using System.Linq;
using DraneZo.Forms;
using DraneZo.Facades;

namespace DraneZo.LowCode
{
    public sealed class Timestamp : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            TimestampOptions timestampOptions;
            if (options == null)
                throw new ArgumentNullException("options", Template.PluginOptionCantBeNull);
            else
                timestampOptions = options as TimestampOptions;

            if (timestampOptions == null)
                throw new InvalidOperationException(Template.PluginSetWrongOption);

            Check(timestampOptions);
            CheckStream(timestampOptions);

            ResultContainer rc = new ResultContainer();
            try
            {
                for (int i = 0; i < timestampOptions.Inputs.Count; i++) {
                    ProcessSingle(timestampOptions, i, rc);
                }
            }
            finally
            {
                // Runs even when a document throws, so a certificate stream opened from a path is
                // released on success and on failure alike.
                FinalProcess(timestampOptions);
            }

            return rc;
        }

        private void CheckStream(TimestampOptions o)
        {
            if (o.Inputs.Count != o.Outputs.Count)
                throw new PdfException("For timestamping streams count should be the same");
        }

        private void Check(TimestampOptions o)
        {
            if (string.IsNullOrWhiteSpace(o.ServerUrl))
                throw new PdfException("Server url should not be empty");

            if (o.PageNumber < 1)
                throw new PdfException("Page number should be greater than 1");
        }

        private void ProcessSingle(TimestampOptions options, int dataIndex, ResultContainer container)
        {
            IDataSource dataSource = options.Outputs[dataIndex];

            if (dataSource == null)
                throw new PdfException("Timestamped stream should not be null");

            // The output is opened before the input so Save can write straight into it. The
            // finally block disposes it only for file outputs; a stream output stays open because
            // it is handed back inside the StreamResult.
            Stream stream = options.OpenOutputStream(dataIndex);
            try
            {
                using (Stream ms = options.OpenInputStream(dataIndex))
                using (var doc = new Document(ms))
                {
                    doc.LicenseCheck(DocumentFlags.Python_NET);
                    var pkcs7 = CreatePkcs7(options);

                    using (var pdfSigner = new PdfFileSignature(doc))
                    {
                        pdfSigner.Sign(options.PageNumber, options.SigReason, options.SigContact,
                options.SigLocation, options.Visible, options.Rectangle, pkcs7);

                        pdfSigner.Save(stream);
                    }
                }

                // Reached only after Save succeeds, so a document that fails adds no result.
                container.ResultCollection.Add(GetResult(dataSource, stream));
            }
            finally
            {
                if (dataSource.DataType == DataType.File)
                    if (stream != null)
                        stream.Dispose();
            }
        }

        /// <summary>
        /// Without a certificate stream the signature holds only timestamp settings. With one, the
        /// certificate is loaded from the stream and password, and the same server URL, credentials
        /// and digest algorithm are attached.
        /// </summary>
        private PKCS7Detached CreatePkcs7(TimestampOptions options)
        {
            PKCS7Detached pkcs7;
            if (options.GetPfxStream() == null)
                pkcs7 = new PKCS7Detached(
                    new TimestampSettings(
                        options.ServerUrl,
                        options.BasicAuthCredentials,
                        options.DigestHashAlgorithm));
            else
                pkcs7 = new PKCS7Detached(options.GetPfxStream(), options.GetPfxPassword())
                {
                    TimestampSettings = new TimestampSettings(
                    options.ServerUrl,
                    options.BasicAuthCredentials,
                    options.DigestHashAlgorithm)
                };
            return pkcs7;
        }

        /// <summary>
        /// File outputs are reported by path and stream outputs by the stream that was written; any
        /// other data type raises NotSupportedException.
        /// </summary>
        private IOperationResult GetResult(IDataSource dataSource, Stream stream)
        {
            switch (dataSource.DataType)
            {
                case DataType.File:
                    return new FileResult(((FileDataSource)dataSource).Path);
                case DataType.Stream:
                    return new StreamResult(stream);
                default:
                    throw new NotSupportedException(string.Format(Template.PluginSaveDataType, dataSource.DataType));
            }
        }

        /// <summary>
        /// Only a stream opened by the path constructor of the options is disposed here; a
        /// caller-supplied stream is left for the caller to close.
        /// </summary>
        private void FinalProcess(TimestampOptions options)
        {
            if (options.IsFilePfx())
            {
                if (options.GetPfxStream() != null)
                {
                    options.GetPfxStream().Dispose();
                }
            }
        }

        public void Dispose()
        {

        }
    }
}
