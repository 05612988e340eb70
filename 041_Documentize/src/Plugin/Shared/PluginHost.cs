using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

namespace Documentize.Plugin.Shared;

/// <summary>
/// Standard three-branch plugin entry point shared by every derived Program.Main.
///   --pool               : long-lived stdin/stdout pool loop running
///                          handler(taskId, options, ct) per "{taskId} {base64Json}" line.
///   (args == 0)          : usage to stderr, exit 2.
///   else                 : structured CLI/base64 input via <see cref="PluginInput"/>, then one-shot run; exit 0.
/// Input-binding failures (missing required option, wrong value type, malformed JSON) and
/// base64-decode errors are caught as <see cref="PluginInputException"/> and exit 2 with a
/// clean stderr "[name] message" diagnostic and no stack trace. Programmer errors propagate
/// as unexpected exceptions and produce the standard stack-trace diagnostic.
/// </summary>
public static class PluginHost
{
    private const DynamicallyAccessedMemberTypes Bindable =
        DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.PublicParameterlessConstructor;

    public static async Task<int> RunAsync<[DynamicallyAccessedMembers(Bindable)] T>(string[] args, string name, Func<string, T, CancellationToken, Task> handler)
        where T : new()
    {
        // Pool mode is chosen only when --pool is the sole argument; in pool mode every line is
        // bound as base64 JSON.
        if (args.Length == 1 && args[0] == "--pool")
        {
            // The pool runs with no cancellation token, so it stops only at end of input.
            await PoolRunner.RunAsync(async (taskId, base64, ct) =>
            {
                // A bind error here is not caught in this method; PoolRunner reports it as a FAIL
                // for that task and the pool keeps running.
                var input = PluginInput.Bind<T>(new[] { base64 });
                await handler(taskId, input.Options, ct);
            });
            return 0;
        }

        if (args.Length == 0)
        {
            Console.Error.WriteLine("Usage: " + name + " [--options] | <base64-task-json> | --pool");
            Console.Error.WriteLine(PluginInput.GenerateHelp<T>());
            return 2;
        }

        // Input errors exit with 2 and no stack trace; any other failure exits with 1 and prints
        // the full exception.
        try
        {
            var parsed = PluginInput.Bind<T>(args);
            if (parsed.Kind == PluginInputKind.Help)
                return 0;

            await handler(parsed.TaskId, parsed.Options, CancellationToken.None);
            return 0;
        }
        catch (PluginInputException ex)
        {
            Console.Error.WriteLine("[" + name + "] " + ex.Message);
            return 2;
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine($"[{name}] task failed: {ex}");
            return 1;
        }
    }
}
