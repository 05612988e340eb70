using System;
using System.IO;
using System.Threading;

/// <summary>
/// Runs file jobs on a new thread and keeps the latest thread and handler.
/// </summary>
internal sealed class FileProcessor : SharedQueue
{
    protected internal Thread worker;
    
    protected internal RequestHandlerBase handler;

    private Queue2<IByteBuffer> queue;

    public FileProcessor(Queue2<IByteBuffer> pdfSignatureWraper)
    {
        queue = pdfSignatureWraper;
    }
    
    /// <summary>
    /// Processes the file of the request.
    /// </summary>
    /// <param name="request">The request.</param>
    public void ProcessFile(FileRequest request)
    {
        // Passing null options leads StartWorker to use an empty queue.
        StartWorker(request.GetPath(), null);
    }
    
    /// <summary>
    /// Processes the file of the request with its options.
    /// </summary>
    /// <param name="request">The request.</param>
    public void ProcessFileWith(FileRequest request)
    {
        StartWorker(request.GetPath(), request.GetOptions());
    }
    
    /// <summary>
    /// Starts a worker thread for a file.
    /// </summary>
    /// <param name="filePath">The file path.</param>
    /// <param name="options">The options.</param>
    /// <exception cref="ArgumentException">The path is empty or the file does not exist.</exception>
    protected internal void StartWorker(string filePath, Queue2<ResizableBox> options)
    {
        // Null options become an empty queue, so the handler always receives a queue.
        if (null == options)
        {
            options = new Queue2<ResizableBox>();
        }

        // The path is checked before any handler or thread is created, so a failed check leaves
        // the state unchanged.
        if (null == filePath || 0 == filePath.Length)
        {
            throw new ArgumentException(StringTable5.Lookup(-844193010));
        }

        var file = new FileInfo(filePath);
        if (false == file.Exists)
        {
            throw new ArgumentException(StringTable5.Lookup(-844750842) + filePath + StringTable5.Lookup(-844192971));
        }

        // The handler is built only once. Later calls reuse it, and the options given on those
        // calls do not reach it.
        if (null == handler)
        {
            handler = new JobRunner(this, options);
        }

        // Every call starts a new thread. The earlier thread reference is overwritten, not joined.
        worker = new Thread(new ThreadStart(handler.Release));
        worker.Start();
    }

    internal override Queue2<IByteBuffer> GetQueue()
    {
        return queue;
    }

    /// <summary>
    /// Sets the handler and restarts the worker if one was started.
    /// </summary>
    public void SetHandler(RequestHandlerBase newHandler)
    {
        handler = newHandler;
        // A new thread starts only if a worker was started before. The earlier thread is not
        // stopped or joined here.
        if (worker != null)
        {
            worker = new Thread(new ThreadStart(newHandler.Release));
            worker.Start();
        }
    }
    
    public void Flush()
    {
        queue.ecsw();
    }
    
    /// <summary>
    /// Gets the thread.
    /// </summary>
    public Thread GetWorker()
    {
        return worker;
    }
    
    /// <summary>
    /// Gets the handler.
    /// </summary>
    public RequestHandlerBase GetHandler()
    {
        return handler;
    }

    public sealed class FileRequest
    {
        internal string path;

        internal Queue2<ResizableBox> options;

        public FileRequest(string filePath)
        {
            path = filePath;
        }
        
        public string GetPath()
        {
            return path;
        }
        public void SetPath(string value)
        {
            path = value;
        }
        
        public Queue2<ResizableBox> GetOptions()
        {
            return options;
        }
        public void SetOptions(Queue2<ResizableBox> value)
        {
            options = value;
        }
    }
}
