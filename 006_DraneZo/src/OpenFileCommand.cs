/*
 * Opens a document stream named by the top operand. The name is resolved against the directory of
 * the current session or, when there is no session, the current directory, and a name that
 * resolves outside that directory is treated as not found. On success the name operand is replaced
 * by the opened stream and Open returns false. Missing files and other I/O errors are reported on
 * the stack, and Open then returns true.
 */
using System;
using System.IO;

[Serializable]
internal sealed class OpenFileCommand : Command2, IFileOperation
{
    private bool initialized;

    public OpenFileCommand()
    {
        if (!initialized)
        {
            InitializeParameterTypes();
            initialized = true;
        }
    }

    public override string GetCommandName()
    {
        return StringTable5.Lookup(-844664065);
    }

    private void InitializeParameterTypes()
    {
        // Open expects exactly one operand, of this type.
        ParameterTypes = new[]
        {
            typeof(TextSegment6),
        };
    }

    public override bool Open(EvalStack stack)
    {
        string filePath;
        string fileName = stack.PeekAsArrayRef().GetString();
        string sessionName = stack.GetSessionName();
        filePath = string.Empty;
        if (sessionName != null)
        {
            // With the session "/docs/main.ps" on a system whose separator is '/', filePath
            // becomes "/docs/".
            filePath = Path.GetDirectoryName(sessionName) + Path.DirectorySeparatorChar;
        }

        try
        {
            if (stack.IsVerbose())
            {
                global::System.Console.WriteLine(StringTable5.Lookup(-844233308) + filePath + fileName);
            }

            string baseDirectory = Path.GetFullPath(string.IsNullOrEmpty(filePath) ? "." : filePath);
            // Path.Combine returns an absolute file name unchanged, so an absolute name or one
            // containing ".." gets through only if its full path still lies under baseDirectory.
            string fullPath = Path.GetFullPath(Path.Combine(baseDirectory, fileName));
            if (!IsWithinDirectory(baseDirectory, fullPath))
            {
                // Throwing here sends a path that escapes the directory down the same catch branch
                // as a missing file.
                throw new FileNotFoundException(null, fileName);
            }

            DocumentStream documentStream = new DocumentStream(fullPath);
            documentStream.Open();
            // The pop comes before the push, so the name operand is swapped for the stream on the
            // operand stack.
            stack.GetOperandStack().Pop();
            ((ObjectList)stack.GetOperandStack()).Push(documentStream);
            return false;
        }
        catch (FileNotFoundException)
        {
            DocumentItem.ReportError(stack, new FileNotFoundResult());
        }
        catch (IOException)
        {
            DocumentItem.ReportError(stack, new ErrorInfo());
        }

        return true;
    }

    private static bool IsWithinDirectory(string baseDirectory, string fullPath)
    {
        // The trailing separator stops a sibling such as "/a/bc/x" from matching the base "/a/b",
        // and the base directory itself does not count as being within. The comparison ignores
        // case.
        string prefix = baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal)
            ? baseDirectory
            : baseDirectory + Path.DirectorySeparatorChar;
        return fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
    }
}
