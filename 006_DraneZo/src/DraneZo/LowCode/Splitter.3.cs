/*
 * Splits one source document into single-page PDF documents, one per configured output, and
 * reports each output as a file or stream result. Process checks the options type and hands off to
 * Split, which reads input stream 0, saves document i into save stream i, and then builds the
 * results in output order.
 */
using System;
using System.IO;
using DraneZo;
using DraneZo.Facades;

namespace DraneZo.LowCode
{
	public class Splitter : IPlugin
	{
		public ResultContainer Process(IPluginOptions options)
		{
			if (options == null)
			{
				throw new ArgumentException(ResourceStrings.GetString(937188231), ResourceStrings.GetString(936961705));
			}
			else if (options is SplitOptions)
			{
				return this.Split(options as SplitOptions);
			}
			else
			{
				throw new InvalidOperationException(ResourceStrings.GetString(936960194));
			}
		}

		private ResultContainer Split(OrganizerBaseOptions splitOptions)
		{
			ResultContainer result = new ResultContainer();

			System.IO.Stream[] destStreams = null;
			System.IO.Stream sourceStream = null;
			try
			{
				sourceStream = splitOptions.GetSourceStreams(0, (IInputProvider)splitOptions);

				var srcDoc = splitOptions.GetDocument(sourceStream, ProcessingLevel.Splitter, null);
				var documentPages = this.SplitIntoPlainsPDFs(srcDoc, splitOptions);
				destStreams = new System.IO.Stream[documentPages.Length];
				for (int i = 0; i < destStreams.Length; i++)
				{
					destStreams[i] = splitOptions.GetSaveStream(i);
					documentPages[i].Save(destStreams[i]);
				}
			}
			finally
			{
				// This block runs even when loading or saving throws, so streams marked for
				// closing are closed on failure too.
				if (splitOptions.CloseInputStreams)
					splitOptions.CloseStreams(sourceStream);

				if (splitOptions.CloseOutputStreams)
					splitOptions.CloseStreams(destStreams);
			}

			for (int i = 0; i < splitOptions.Outputs.Count; i++)
			{
				IOperationResult itemResult = null;
				var paramValue = splitOptions.Outputs[i];
				switch (paramValue.DataType)
				{
					case DataType.File:
						itemResult = new FileResult((paramValue as FileDataSource).Path);
						break;

					case DataType.Stream:
						// Wraps the same stream object that document i was saved into, at the same
						// index as its output.
						itemResult = new StreamResult(destStreams[i]);
						break;
				}
				result.ResultCollection.Add(itemResult);
			}
			return result;
		}

		private Document[] SplitIntoPlainsPDFs(Document sourceDocument, OrganizerBaseOptions splitOptions)
		{
			int count = splitOptions.Outputs.Count;
			Document[] documents = new Document[count];

			for (int i = 0; i < count; i++)
			{
				var doc = new Document();
				doc.SetProcessingLevel(ProcessingLevel.Splitter);
				// Page indices start at 1, so output i takes page i + 1. With three outputs, the
				// new documents hold pages 1, 2 and 3.
				doc.Pages.Add(sourceDocument.Pages[i + 1]);
				documents[i] = doc;
			}
			return documents;
		}
	}
}
