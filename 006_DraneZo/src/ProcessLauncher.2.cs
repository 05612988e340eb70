/*
 * Builds a Process with no window and with standard input, output and error redirected, but does
 * not start it. With an argument list, the command itself is the executable and the list is quoted
 * into one string by BuildArguments. Without one, the command is handed to a fixed program chosen
 * by platform. BuildArguments quotes each argument in one of two ways, depending on the platform,
 * and then joins the results.
 */
using System;
using System.Diagnostics;

// ReSharper disable All

#pragma warning disable 1591

internal sealed class ProcessLauncher : MemberAccessor
{
    #region Object Members
    public ProcessLauncher()
    {
        InitializeBase(this);
    }

    protected static void InitializeBase(ProcessLauncher launcher)
    {
    }
    #endregion


    #region Utility Methods
    /// <summary>
    /// Создает процесс для выполнения команды без окна,
    /// с перенаправлением стандартных потоков
    /// </summary>
    /// <param name="command">Команда или путь к исполняемому файлу</param>
    /// <param name="arguments">Command line arguments of the external process (optional).</param>
    public static Process StartProcess(string command, ElementList3<string> arguments)
    {
        var p = new Process();

        p.StartInfo.CreateNoWindow = true;

        //redirect all 3 of the streams
        p.StartInfo.RedirectStandardOutput = true;
        p.StartInfo.RedirectStandardError = true;
        p.StartInfo.RedirectStandardInput = true;

        // Command line argument support
        if (arguments != null)
        {
            // If the command contains either of two looked-up substrings, it is resolved to a full
            // path before being used as the file name.
            if (TextHelper.IndexOf(command, StringTable5.Lookup(-844751364), default(Tolerance<int>)) !=
                -1 || TextHelper.IndexOf(command, StringTable5.Lookup(-844751177), default(Tolerance<int>)) != -1)
            {
                command = FileSystemHelpers.GetFullPath(command);
            }

            p.StartInfo.FileName = command;
            // Redirected standard streams in .NET require UseShellExecute to be false, so both
            // branches set it.
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.Arguments = BuildArguments(arguments);
        }
        else
        {
            // On the platform matched here, the file name comes from an environment variable or a
            // fallback string, and the command is placed between two fixed strings in the argument
            // text.
            if (ProcessRunner.GetPlatformName() == StringTable5.Lookup(-844127010))
            {
                p.StartInfo.FileName =
                    Environment.GetEnvironmentVariable(StringTable5.Lookup(-843910180)) ??
                    StringTable5.Lookup(-843910162);
                p.StartInfo.Arguments =
                    ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843910160), command), StringTable5.Lookup(-844745277));
            }
            else
            {
                p.StartInfo.FileName = StringTable5.Lookup(-843910267);
                // On other platforms a fixed program runs with two arguments, a fixed string and
                // the whole command, quoted by BuildArguments.
                p.StartInfo.Arguments = BuildArguments(new ElementList3<string>(new string[] { StringTable5.Lookup(-843910249), command }));
            }

            p.StartInfo.UseShellExecute = false;
        }

        return p;
    }

    /// <summary>
    /// Преобразует список аргументов в одну строку командной строки.
    /// </summary>
    public static string BuildArguments(ElementList3<string> argumentList)
    {
        if (ProcessRunner.GetPlatformName() == StringTable5.Lookup(-844127010))
        {
            var arguments = new ElementList3<string>(new string[0]);
            int index = 0;
            while (index < argumentList.eviz)
            {
                string argument = argumentList[index];
                index++;
                // On the matched platform each argument is encoded by EncodeLiteral before all of
                // them are joined by GetAttribute.
                arguments.Add(LiteralEncoder.EncodeLiteral(argument, false));
            }

            return arguments.GetAttribute(StringTable5.Lookup(-844756260));
        }

        var escapedArguments = new ElementList3<string>(new string[0]);
        for (int n = 0; n < argumentList.eviz; n++)
        {
            string argument = argumentList[n];
            var arg = new TextBuilderWrapper();

            arg.Builder.Append('"');

            for (int i = 0; i < argument.Length; i++)
            {
                var c = TextHelper.CharIndexAt(argument, i);

                // A backslash is put before a quote or backslash only when the character's ctdq
                // flag is set; for example, with the flag set, a"b becomes "a\"b".
                if (c.ctdq && (c.ctdp == '"' || c.ctdp == '\\'))
                {
                    arg.AppendCodePoint('\\');
                }

                arg.AppendCodePoint(c.ctdp);
            }

            arg.Builder.Append('"');

            escapedArguments.Add(arg.Builder.ToString());
        }

        return escapedArguments.GetAttribute(StringTable5.Lookup(-844756260));
    }
    #endregion
}
