/*
 * Runs a job on a background thread for a file named by a RunRequest, and holds a
 * BlockingQueue<IBinaryData> that the job side reads through GetQueue and that FlushSource
 * empties. RunFile and RunFileWithOptions both go through StartThread. StartThread checks that the
 * name is non-empty and that the file exists, creates a ResultDispatcher bound to this runner on
 * the first call only, and starts a new thread on the job's Refresh. SetJob swaps the job, and it
 * starts a thread only if one was started before.
 */
using System;
using System.IO;
using System.Threading;

internal sealed class BackgroundRunner : ResourceBase3
{
    protected internal Thread worker;

    protected internal ScriptHostBase job;

    private BlockingQueue<IBinaryData> source;

    public BackgroundRunner(BlockingQueue<IBinaryData> a)
    {
        this.source = a;
    }

    public void RunFile(BackgroundRunner.RunRequest a)
    {
        StartThread(a.GetFileName(), null);
    }

    public void RunFileWithOptions(BackgroundRunner.RunRequest a)
    {
        StartThread(a.GetFileName(), a.GetOptions());
    }

    protected internal void StartThread(string a, BlockingQueue<SizedItem> b)
    {
        // A null options queue is replaced by a new empty one, so RunFile can pass null.
        if (b == null)
        {
            b = new BlockingQueue<SizedItem>();
        }

        if (a == null || a.Length == 0)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581189506));
        }

        FileInfo fileInfo = new FileInfo(a);
        if (!fileInfo.Exists)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580695831) + a + StringDecoder2.GetString(1581189557));
        }

        // The dispatcher is built once and later calls reuse it, so the options queue of a later
        // request never reaches the existing job.
        if (job == null)
        {
            job = new ResultDispatcher(this, b);
        }

        // Each call starts a fresh thread and overwrites worker; the earlier thread is not stopped
        // here.
        worker = new Thread(job.Refresh);
        worker.Start();
    }

    internal override BlockingQueue<IBinaryData> GetQueue()
    {
        return source;
    }

    public void SetJob(ScriptHostBase a)
    {
        job = a;
        // With no worker yet, the new job runs only once StartThread is called.
        if (worker != null)
        {
            worker = new Thread(a.Refresh);
            worker.Start();
        }
    }

    public void FlushSource()
    {
        source.DiscardAll();
    }

    public Thread GetWorker()
    {
        return worker;
    }

    public ScriptHostBase GetJob()
    {
        return job;
    }

    public sealed class RunRequest
    {
        internal string fileName;

        internal BlockingQueue<SizedItem> options;

        public RunRequest(string a)
        {
            this.fileName = a;
        }

        public string GetFileName()
        {
            return fileName;
        }

        public void SetFileName(string a)
        {
            fileName = a;
        }

        public BlockingQueue<SizedItem> GetOptions()
        {
            return options;
        }

        public void SetOptions(BlockingQueue<SizedItem> a)
        {
            options = a;
        }
    }
}
