/*
 * Prepares a Process, without starting it, with no window and with standard input, output and
 * error redirected. The process runs either an executable with an argument list or a command
 * string through a shell. BuildArguments turns an argument list into one command-line string,
 * using CommandLineQuoter on Mono and its own double-quote escaping elsewhere.
 */
using System;
using System.Diagnostics;


internal sealed class ProcessLauncher : DynamicMemberBase
{
    public ProcessLauncher()
    {
        ProcessLauncher.Initialize(this);
    }

    protected static void Initialize(ProcessLauncher a)
    {
    }

    /// <summary>
    /// A non-null b runs a directly with the joined arguments; a null b treats a as a command for a
    /// shell's -c option. The caller must start the returned process.
    /// </summary>
    public static Process CreateProcess(string a, DynamicArray<string> b)
    {
        Process process = new Process();
        process.StartInfo.CreateNoWindow = true;
        process.StartInfo.RedirectStandardOutput = true;
        process.StartInfo.RedirectStandardInput = true;
        process.StartInfo.RedirectStandardError = true;
        if (b != null)
        {
            // A path containing a space or a tab is replaced by FileSystemHelper.GetFullPath
            // before use.
            if (a.IndexOf(" ") != -1 || a.IndexOf("\t") != -1)
            {
                a = FileSystemHelper.GetFullPath(a);
            }
            process.StartInfo.FileName = a;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.Arguments = ProcessLauncher.BuildArguments(b);
        }
        else if (PlatformHelper.GetPlatformName() == "Mono")
        {
            // On Mono the command goes between double quotes unchanged and runs under $SHELL, or
            // /bin/sh when that variable is unset.
            process.StartInfo.FileName = (Environment.GetEnvironmentVariable("SHELL") ?? "/bin/sh");
            process.StartInfo.Arguments = "-c \"" + a + "\"";
        }
        else
        {
            process.StartInfo.FileName = "/bin/sh";
            // Elsewhere both -c and the command pass through BuildArguments, so each is quoted and
            // escaped.
            process.StartInfo.Arguments = ProcessLauncher.BuildArguments(new DynamicArray<string>(new string[] {
                "-c",
                a
            }));
        }
        process.StartInfo.UseShellExecute = false;
        return process;
    }

    /// <summary>
    /// Joins the arguments with single spaces. Off Mono, each argument is wrapped in double quotes
    /// and a backslash is passed before every double quote (34) or backslash (92) inside it. For
    /// example, a"b becomes "a\"b" and an empty argument becomes "".
    /// </summary>
    public static string BuildArguments(DynamicArray<string> a)
    {
        if (PlatformHelper.GetPlatformName() == "Mono")
        {
            DynamicArray<string> list = new DynamicArray<string>(new string[0]);
            for (int n = 0; n < a.Count; n++)
            {
                string text = a[n];
                list.Add(CommandLineQuoter.QuoteArgument(text, false));
            }
            return list.Format(" ");
        }
        DynamicArray<string> list2 = new DynamicArray<string>(new string[0]);
        for (int n = 0; n < a.Count; n++)
        {
            string text = a[n];
            TextAccumulator builder = new TextAccumulator();
            builder.bazr.Append('"');
            int i = 0;
            int length = text.Length;
            while (i < length)
            {
                int i2 = i++;
                OptionalValue<int> value = StringFunctions.CharAtOptional(text, i2);
                if (value.HasValue)
                {
                    int num = value.dhul;
                    if (num == 34 || num == 92)
                    {
                        builder.__necc813bd4eddf33855513383('\\');
                    }
                }
                builder.__necc813bd4eddf33855513383(value.dhul);
            }
            builder.bazr.Append('"');
            list2.Add(builder.bazr.ToString());
        }
        return list2.Format(" ");
    }
}
