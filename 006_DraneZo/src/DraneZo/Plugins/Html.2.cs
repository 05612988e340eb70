/*
 * Converts between PDF and HTML through Document, choosing the conversion by the runtime type of
 * the options. PDF to HTML saves either to a file path or, in embedded-resources mode, through a
 * process-wide stream under a static lock. HTML to PDF loads with settings copied from the options
 * and returns a file or stream result by the first output's type. Each path reads only input 0 and
 * output 0.
 */
using System;
using System.IO;

using Resources = DraneZo.Plugins.Resources.Properties.Resources;

namespace DraneZo.Plugins
{
	public sealed class Html : IPlugin, IDisposable
	{
		/// <summary>
		/// Because the lock is static, it serializes embedded-resources saves across all Html
		/// instances, matching the shared stream it guards.
		/// </summary>
		private static readonly object m_outputStreamLock = new object();

		#region Implementation of IPlugin

		public ResultContainer Process(IPluginOptions options)
		{
			if (options == null)
			{
				throw new ArgumentException(Resources.ErrorMessageOptionsCantBeEqualNull, Resources.ProcessPluginExceptionParameterName);
			}

			PdfToHtmlOptions pdfToHtmlOptions = options as PdfToHtmlOptions;
			if (pdfToHtmlOptions != null)
			{
				// The embedded-resources mode is checked first; every other output data type goes
				// to the file-path conversion.
				if (pdfToHtmlOptions.OutputDataType == PdfToHtmlOptions.SaveDataType.StreamWithEmbeddedResources)
				{
					return ProcessSavePdfToHtmlWithEmbeddedResources(pdfToHtmlOptions);
				}

				return ProcessSavePdfToHtml(pdfToHtmlOptions);
			}

			HtmlToPdfOptions htmlToPdfOptions = options as HtmlToPdfOptions;
			if (htmlToPdfOptions != null)
			{
				return ProcessHtmlToPdf(htmlToPdfOptions);
			}

			throw new InvalidOperationException(Resources.ErrorMessageCantProcessOptions);
		}
		/// <summary>
		/// Loads input 0 through LoadResourceDocument, saves it with the options' conversion
		/// settings to the first output's path, and returns one FileResult for that path.
		/// </summary>
		private ResultContainer ProcessSavePdfToHtml(PdfToHtmlOptions options)
		{
			ResultContainer resultContainer = new ResultContainer();

			string outputFilePath = string.Empty;

			Stream document = options.CreateInputStream(0);
			using (Document resourceDocument = LoadResourceDocument(document))
			{
				if (resourceDocument == null)
				{
					return resultContainer;
				}

				IDataSource output = options.Outputs[0];
				// Only a file output sets the path; for any other type the path stays the empty
				// string set above.
				if (output.DataType == DataType.File)
				{
					outputFilePath = ((FileDataSource)output).Path;
				}

				resourceDocument.Save(outputFilePath, options.GetConversionOptions());

				resultContainer.ResultCollection.Add(new FileResult(outputFilePath));
			}

			return resultContainer;
		}

		private ResultContainer ProcessSavePdfToHtmlWithEmbeddedResources(PdfToHtmlOptions options)
		{
			ResultContainer resultContainer = new ResultContainer();

			Stream document = options.CreateInputStream(0);
			using (Document resourceDocument = LoadResourceDocument(document))
			{
				if (resourceDocument == null)
				{
					return resultContainer;
				}

                string outputFilePath = "EmbeddedResourcesDocument.html";

				IDataSource output = options.Outputs[0];
				lock (m_outputStreamLock)
				{
					// m_outputStream is set through the PdfToHtmlOptions type, so one stream is
					// shared by all conversions in the process. It is set before Save runs and held
					// under a lock until Save is done; any other output gets Stream.Null, so an
					// earlier caller's stream is never written again.
					PdfToHtmlOptions.m_outputStream = output.DataType == DataType.Stream ? ((StreamDataSource)output).Data : Stream.Null;

					resourceDocument.Save(outputFilePath, options.GetConversionOptions());
				}

				// The result stream comes from CreateOutputStream(0), which is called only after
				// Save has finished and the lock has been released.
				resultContainer.ResultCollection.Add(new StreamResult(options.CreateOutputStream(0)));
			}

			return resultContainer;
		}

		/// <summary>
		/// Wraps the stream in a Document and marks it with the Html format kind before any Save.
		/// </summary>
		private Document LoadResourceDocument(Stream stream)
		{
			Document document = new Document(stream);

			document.SetFormatKind(DocumentFormatKind.Html);

            return document;
		}

		private ResultContainer ProcessHtmlToPdf(HtmlToPdfOptions options)
		{
			ResultContainer resultContainer = new ResultContainer();
			// A null BasePath selects the parameterless HtmlLoadOptions; the four settings below
			// are copied from the options as they stand.
			HtmlLoadOptions loadOptions = options.BasePath != null ? new HtmlLoadOptions(options.BasePath) : new HtmlLoadOptions();

			loadOptions.IsRenderToSinglePage = options.IsRenderToSinglePage;
			loadOptions.HtmlMediaType = options.HtmlMediaType;
			loadOptions.PageLayoutOption = options.PageLayoutOption;
			loadOptions.PageInfo = options.PageInfo;

			Stream outputStream = null;
			using (Document document = new Document(options.CreateInputStream(0), loadOptions))
			{
				document.SetFormatKind(DocumentFormatKind.Html);

				// The output stream is created inside the document scope and disposed right after
				// Save, except for a stream output, which the result hands back. All bytes are
				// written before the result is built.
				outputStream = options.CreateOutputStream(0);
				try
				{
					document.Save(outputStream);
				}
				finally
				{
					// A stream output stays open because the StreamResult below hands it to the
					// caller; a file output is closed here even when Save throws.
					if (options.Outputs[0].DataType != DataType.Stream)
						Close(outputStream);
				}
			}

			IOperationResult operationResult = null;

			IDataSource output = options.Outputs[0];
			// The result kind follows the first output's DataType: a file gives a FileResult with
			// its path, and a stream gives a StreamResult wrapping the stream written above.
			switch (output.DataType)
			{
				case DataType.File:
					operationResult = new FileResult(((FileDataSource)output).Path);
					break;
				case DataType.Stream:
					operationResult = new StreamResult(outputStream);
					break;
			}

			resultContainer.ResultCollection.Add(operationResult);

			return resultContainer;
		}

        /// <summary>
        /// Disposes the stream only when it is not null.
        /// </summary>
        private void Close(Stream stream)
        {
            if (stream != null)
            {
                stream.Dispose();
            }
        }
		#endregion

		#region Implementation of IDisposable

		/// <summary>
		/// Has nothing to release: the only field is the static lock.
		/// </summary>
		public void Dispose()
		{
		}
		#endregion
	}
}
