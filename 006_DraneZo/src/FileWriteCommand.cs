/// <summary>
/// Writes an ExecutionPlan's output to a local file or passes the request back to the plan,
/// depending on what ResolveKind reports. For file output, WriteToFile maps the plan's target to a
/// path and creates its directory. It then streams straight into the file, or, when the request
/// supplies a TaskTracker, renders into memory first and lets the tracker run WriteFileAsync.
/// HandleAsync defers to the base implementation only when there is no tracker.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ScopeAttribute(ElementKind.Class)]
internal sealed class FileWriteCommand :LinkResolverBase
{
    private Url filePath;

    public FileWriteCommand(Url path)
    {
        FilePath = path;
    }

    [ScopeAttribute(ElementKind.Property)]
    internal Url FilePath
    {
        get => filePath;
        private set => filePath = value;
    }

    public override void Handle(ExecutionPlan plan, Request request)
    {
        switch (ResolveKind(plan, request.hrfi))
        {
            case CompressionMode2.External:
                WriteToFile(plan, request);
                break;
            case CompressionMode2.Embedded:
                ConfigurePlan(plan, request);
                break;
            default:
                // Any kind other than External or Embedded throws, with the plan's target
                // formatted into the message.
                throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1580261769), plan.GetTarget()));
        }
    }

    public override System.Threading.Tasks.Task HandleAsync(ExecutionPlan plan, Request request, System.Threading.CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        // Without a tracker the base class handles the asynchronous path. With one, Handle runs
        // synchronously and the actual file write is queued on the tracker inside WriteToFile.
        if (request.hrfj.ceug() == null)
        {
            return base.HandleAsync(plan, request, token);
        }

        Handle(plan, request);
        return System.Threading.Tasks.Task.CompletedTask;
    }

    private void ConfigurePlan(ExecutionPlan plan, Request request)
    {
        plan.Configure(request);
    }

    private void WriteToFile(ExecutionPlan plan, Request request)
    {
        Url target = request.hrfj.ceus(plan.GetTarget(), plan.GetPayload());
        string path = request.hrfj.ceue().__nd4ce1be1a1298b838704eca7(PathUtility.TrimLeadingSlash(target));
        // Over-long paths are cut to their first 230 characters; for example, a 260-character path
        // keeps characters 0 to 229.
        if (path.Length > 250)
        {
            path = path.Substring(0, 230);
        }

        string directoryName = System.IO.Path.GetDirectoryName(path);
        if (!System.IO.Directory.Exists(directoryName))
        {
            System.IO.Directory.CreateDirectory(directoryName);
        }

        TaskTracker tracker = request.hrfj.ceug();
        if (tracker != null)
        {
            // Rendering into memory finishes before the tracker starts, so WriteFileAsync only has
            // to copy bytes and then dispose the stream.
            System.IO.MemoryStream data = new System.IO.MemoryStream();
            plan.WithFallback(new Url(path)).WriteStream(data, request);
            tracker.Start((token) => WriteFileAsync(path, data, token), request.fvqw() == null);
        }
        else
        {
            using System.IO.FileStream stream = System.IO.File.Create(path);
            plan.WithFallback(new Url(path)).WriteStream(stream, request);
        }
    }

    private static async System.Threading.Tasks.Task WriteFileAsync(string path, System.IO.MemoryStream data, System.Threading.CancellationToken token)
    {
        using (data)
        {
            using (System.IO.FileStream stream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None, 4096, useAsync: true))
            {
                // GetBuffer can return more bytes than were written, so size is taken from Length
                // to limit the copy.
                byte[] buffer = data.GetBuffer();
                int size = (int)data.Length;
                // Writes in 1 MiB chunks; for example, 2.5 MiB of data takes three writes of 1
                // MiB, 1 MiB and 0.5 MiB, each of which honours the token.
                for (int offset = 0; offset < size; offset += 1048576)
                {
                    await stream.WriteAsync(buffer, offset, System.Math.Min(1048576, size - offset), token).ConfigureAwait(false);
                }

                await stream.FlushAsync(token).ConfigureAwait(false);
            }
        }
    }
}
