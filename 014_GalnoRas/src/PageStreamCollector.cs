using PribeVik.Saving;
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class PageStreamCollector : IPageSavingCallback, IDisposable
{
    private readonly System.Collections.Generic.List<System.IO.MemoryStream> streams = new System.Collections.Generic.List<System.IO.MemoryStream>();

    public PageStreamCollector()
    {
    }

    public System.Collections.Generic.List<System.IO.MemoryStream> GetStreams()
    {
        return streams;
    }

    public void PageSaving(PribeVik.Saving.PageSavingArgs args)
    {
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
        args.Stream = (System.IO.Stream)memoryStream;
        args.KeepStreamOpen = true;
        GetStreams().Add(memoryStream);
    }

    public void OnFinish()
    {
    }

    private void Dispose(bool disposing)
    {
        if (!disposing)
        {
            return;
        }

        foreach (System.IO.MemoryStream item in GetStreams())
        {
            item.Dispose();
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        System.GC.SuppressFinalize(this);
    }
}
