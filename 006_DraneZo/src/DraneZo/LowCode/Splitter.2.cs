/*
 * Splits a PDF into one single-page document per requested output: Process checks that the options
 * are SplitOptions, and SplitPdf opens the first input, copies page i+1 into the document for
 * output i and saves it to the stream that the options create for that index. Input and output
 * streams are disposed in a finally block only when the matching Close flags are set. Results are
 * built afterwards, one per entry in Outputs and in the same order.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
	public class Splitter : IPlugin
	{
		public ResultContainer Process(IPluginOptions options)
		{
			ResultContainer resultContainer;
			if (options == null)
			{
				throw new ArgumentException("Options must be defined.", "options");
			}
			// SplitOptions is passed on as OrganizerBaseOptions, so any other options type stops
			// here with InvalidOperationException.
			if (options as SplitOptions != null)
			{
				resultContainer = this.SplitPdf(options as SplitOptions);
			}
			else
			{
				throw new InvalidOperationException("Splitter can process only the split options.");
			}
			return resultContainer;
		}

		private ResultContainer SplitPdf(OrganizerBaseOptions options)
		{
			int i;
			Stream[] outputStreams = null;
			ResultContainer resultContainer = new ResultContainer();
			Stream inputStream = null;
			try
			{
				inputStream = options.GetInputStreamAt(0, (IHasInputs)options);
				Document document = options.OpenDocument(inputStream, DocumentFlags.Auto, null);
				// One output document is built per Outputs entry, so the number of outputs decides
				// how many pages are written: three outputs give documents holding pages 1, 2 and
				// 3, and later pages are not written.
				Document[] outputDocs = this.InitOutputDocs(document, options);
				outputStreams = new Stream[outputDocs.Length];
				for (i = 0; i < outputStreams.Length; i++)
				{
					// Stream index i matches output index i, and the result loop below relies on
					// this when it picks outputStreams[i].
					outputStreams[i] = options.CreateOutputStream(i);
					outputDocs[i].Save(outputStreams[i]);
				}
			}
			finally
			{
				// This runs whether saving succeeded or threw, so the options decide here whether
				// the caller or this method owns each stream.
				if (options.CloseInputStreams)
				{
					options.DisposeStream(inputStream);
				}
				if (options.CloseOutputStreams)
				{
					options.DisposeStreams(outputStreams);
				}
			}
			for (i = 0; i < options.Outputs.Count; i++)
			{
				IOperationResult operationResult = null;
				IDataSource item = options.Outputs[i];
				DataType dataType = item.DataType;
				if (dataType == DataType.File)
				{
					operationResult = new FileResult((item as FileDataSource).Path);
				}
				else if (dataType == DataType.Stream)
				{
					operationResult = new StreamResult(outputStreams[i]);
				}
				resultContainer.ResultCollection.Add(operationResult);
			}
			return resultContainer;
		}

		private Document[] InitOutputDocs(Document document, OrganizerBaseOptions options)
		{
			int count = options.Outputs.Count;
			Document[] documentArray = new Document[count];
			for (int i = 0; i < count; i++)
			{
				Document document1 = new Document();
				document1.ApplyDocumentFlags(DocumentFlags.Auto);
				// Pages is indexed from 1, which is why output 0 takes page 1.
				document1.Pages.Add(document.Pages[i + 1]);
				documentArray[i] = document1;
			}
			return documentArray;
		}
	}
}
