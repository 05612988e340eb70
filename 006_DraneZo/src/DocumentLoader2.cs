/*
 * Loads a document from a file path or an existing stream by running a parser on one thread and a
 * result worker on a second thread. Load picks a parser by input size when none is set, creates a
 * default ResultDispatcher worker, and blocks until parsing ends before starting the worker
 * thread. StartBackgroundLoad runs a page writer and a record writer on two threads instead and
 * returns without waiting. The results queue is shared with those workers, and WaitForCompletion
 * drains it and then joins the worker thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

internal sealed class DocumentLoader2 : ResourceBase3
{
    /// <summary>
    /// Describes one load: a path or a stream (the stream takes precedence when opening), an
    /// optional filter queue, and an error list that each constructor creates. The ownsStream flag
    /// starts true.
    /// </summary>
    public sealed class LoadRequest
    {
        internal string FilePath;

        private Stream stream;

        private BlockingQueue<SizedItem> filters;

        private bool ownsStream = true;

        private IList<Exception> errors;

        public LoadRequest()
        {
            errors = new System.Collections.Generic.List<Exception>();
        }

        public LoadRequest(string path)
        {
            errors = new System.Collections.Generic.List<Exception>();
            FilePath = path;
        }

        public LoadRequest(Stream source, string path)
        {
            errors = new System.Collections.Generic.List<Exception>();
            stream = source;
            FilePath = path;
        }

        public string GetPath()
        {
            return FilePath;
        }

		        public void SetPath(string path)
        {
            FilePath = path;
        }

		        public BlockingQueue<SizedItem> GetFilters()
        {
            return filters;
        }

		        public void SetFilters(BlockingQueue<SizedItem> value)
        {
            filters = value;
        }

		        public IList<Exception> GetErrors()
        {
            return errors;
        }

		        public bool GetOwnsStream()
        {
            return ownsStream;
        }

		        public void SetOwnsStream(bool value)
        {
            ownsStream = value;
        }

		        public Stream GetStream()
        {
            return stream;
        }

		        public void SetStream(Stream value)
        {
            stream = value;
        }
    }

	private LoadRequest request;

	private Thread parseThread;

	private Thread postThread;

	private IStreamWriter4 parser;

	private ScriptHostBase worker;

	private BlockingQueue<IBinaryData> results;

	public DocumentLoader2()
	{
		results = new BlockingQueue<IBinaryData>();
	}

	public DocumentLoader2(LoadRequest loadRequest)
	{
		results = new BlockingQueue<IBinaryData>();
		request = loadRequest;
	}

	internal IStreamWriter4 GetParser()
	{
		return parser;
	}

		internal void SetParser(IStreamWriter4 value)
	{
		parser = value;
	}

		public ScriptHostBase GetWorker()
	{
		return worker;
	}

		public void SetWorker(ScriptHostBase value)
	{
		worker = value;
		// A new worker thread is started here only when a worker thread already exists, and its
		// reference replaces the old one.
		if (postThread != null)
		{
			postThread = new Thread(worker.Refresh);
			postThread.Start();
		}
	}

	internal Thread GetParseThread()
	{
		return parseThread;
	}

		public Thread GetPostThread()
	{
		return postThread;
	}

		internal void LoadFile(LoadRequest loadRequest)
	{
		request = loadRequest;
		// Null filters make Load create an empty queue of its own.
		Stream input = OpenStream(loadRequest, FileMode.Open);
		Load(input, null);
	}

		public void LoadFileWithResults(LoadRequest loadRequest)
	{
		request = loadRequest;
		Stream input = OpenStream(loadRequest, FileMode.Open);
		Load(input, loadRequest.GetFilters());
	}

	internal void StartBackgroundLoad(LoadRequest loadRequest)
	{
		request = loadRequest;
		// The output stream is opened with FileMode.Create, so an existing file at the path is
		// overwritten.
		NumberFormatterBase.SetDefaultLabel(StringDecoder2.GetString(1581189187));
		BlockingQueue<SizedItem> filters = loadRequest.GetFilters();
		// A fresh results queue replaces the one shared by earlier loads, and the record writer
		// consumes it.
		results = new BlockingQueue<IBinaryData>();
		PdfPageWriter pageWriter = new PdfPageWriter(this, filters);
		RecordWriter recordWriter = new RecordWriter(OpenStream(loadRequest, FileMode.Create), results);
		Thread.CurrentThread.CurrentCulture = new CultureInfo(StringDecoder2.GetString(1580696624));
		parseThread = new Thread(pageWriter.Refresh);
		parseThread.Start();
		try
		{
			// The 200 ms pause gives the page writer a head start before the record writer begins,
			// and an interrupt during it is rethrown wrapped in an Exception.
			Thread.Sleep(200);
		}
		catch (ThreadInterruptedException ex)
		{
			throw new Exception(StringDecoder2.GetString(1581189211), ex);
		}
		postThread = new Thread(recordWriter.Refresh);
		postThread.Start();
	}

	public void Load(Stream input, BlockingQueue<SizedItem> filters)
	{
		if (input == null)
		{
			// A null input is rejected before any parser or worker is set up.
			throw new ArgumentException(StringDecoder2.GetString(1581189246));
		}
		if (filters == null)
		{
			filters = new BlockingQueue<SizedItem>();
		}
		if (parser == null)
		{
			// A parser set earlier through SetParser is kept; a new one is chosen only when none
			// exists.
			ChooseParser(input);
		}
		parser.SetStream(input);
		if (worker == null)
		{
			worker = new ResultDispatcher(this, filters);
		}
		Thread.CurrentThread.CurrentCulture = new CultureInfo(StringDecoder2.GetString(1580696624));
		
         parseThread = new Thread(parser.Refresh);
         parseThread.Start();
		// Joining the parse thread makes Load block until parsing finishes, so the worker starts
		// only after all input is read.
		parseThread.Join();
		// A worker that implements IGenericStore<SizedItem> gets no thread of its own.
		if (!(worker is IGenericStore<SizedItem>))
		{
			postThread = new Thread(worker.Refresh);
			postThread.Start();
		}
	}

	internal override BlockingQueue<IBinaryData> __n457d75f6fcc98ecbcce18ba9()
	{
		return results;
	}

		internal void ChooseParser(Stream input)
	{
		// Inputs up to 14,000,000 bytes use StreamPump and larger ones use NoOpHandler6. Reading
		// Length requires a seekable stream, or Stream throws NotSupportedException.
		if (input.Length <= 14000000L)
		{
			parser = new StreamPump(this);
			return;
		}
		parser = new NoOpHandler6(this);
	}

	private Stream OpenStream(LoadRequest loadRequest, FileMode mode)
	{
		Stream result = null;
		// A path is used only when no stream is set and the path is non-empty. In Open mode an
		// existing file or directory must be at that path, or an ArgumentException names the path.
		if (loadRequest.GetStream() == null && loadRequest.GetPath() != null && loadRequest.GetPath().Length > 0)
		{
			if (mode == FileMode.Open)
			{
				FileInfo info = new FileInfo(loadRequest.GetPath());
				if (!File.Exists(info.FullName) && !Directory.Exists(info.FullName))
				{
					throw new ArgumentException(StringDecoder2.GetString(1580695831) + loadRequest.GetPath() + StringDecoder2.GetString(1581189557));
				}
				result = new FileStream(loadRequest.GetPath(), FileMode.Open, FileAccess.Read);
			}
			else
			{
				result = new FileStream(loadRequest.GetPath(), FileMode.Create, FileAccess.Write);
			}
		}
		else if (loadRequest.GetStream() != null)
		{
			result = loadRequest.GetStream();
		}
		else
		{
			// With neither a stream nor a usable path, the request cannot be opened.
			throw new ArgumentException(StringDecoder2.GetString(1581189151));
		}
		return result;
	}

	public LoadRequest GetRequest()
	{
		return request;
	}

	public void WaitForCompletion()
	{
		// Queued results are discarded before the worker thread is joined. An interrupt during the
		// join is swallowed, so the method returns without it.
		results.DiscardAll();
		if (postThread != null)
		{
			try
			{
				postThread.Join();
			}
			catch (ThreadInterruptedException)
			{
			}
		}
	}
}
