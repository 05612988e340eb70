using System;
using System.Threading;
using System.Threading.Tasks;

namespace Documentize.Plugin.Shared;

/// <summary>
/// Long-lived pool loop: prints READY, then for each "{taskId} {base64Json}" stdin line runs the
/// task handler and prints DONE: / FAIL: + flush. Exits cleanly on EOF or cancellation.
/// Reuses no shared state between tasks beyond what the caller (handler) manages.
/// </summary>
public static class PoolRunner
{
    public static async Task RunAsync(Func<string, string, CancellationToken, Task> processAsync, CancellationToken ct = default)
    {
        Console.WriteLine("READY");
        await Console.Out.FlushAsync(ct);

        // Tasks run one at a time; a line is not read until the previous task's result is flushed.
        while (!ct.IsCancellationRequested)
        {
            string line;
            try { line = await Console.In.ReadLineAsync(ct); }
            catch (OperationCanceledException) { break; }

            if (line is null) break; // EOF

            int sep = line.IndexOf(' ');
            // A line with no space, or one starting with a space, is skipped so a single bad line
            // does not end the pool.
            if (sep < 1) { Console.Error.WriteLine("[pool] malformed line (no space): " + line); continue; }
            string taskId = line.Substring(0, sep);
            string base64 = line.Substring(sep + 1);

            try
            {
                await processAsync(taskId, base64, ct);
                Console.WriteLine("DONE:" + taskId);
            }
            catch (Exception ex)
            {
                // Newlines and colons are replaced because the caller splits "FAIL:id:message" on
                // colons and reads one reply per line.
                string msg = ex.Message.Replace('\n', ' ').Replace('\r', ' ').Replace(':', '_');
                Console.WriteLine("FAIL:" + taskId + ":" + msg);
                Console.Error.WriteLine($"[pool] task {taskId} FAILED: {ex}");
            }
            // The flush runs after every task so the caller sees DONE or FAIL at once instead of
            // waiting on buffered output.
            await Console.Out.FlushAsync(ct);
        }
    }
}
