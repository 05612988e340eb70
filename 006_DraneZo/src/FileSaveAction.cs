/*
 * Operator that opens a file named by the text operand on top of the stack. The name is resolved
 * against the directory of the host label and rejected if it lands outside that directory;
 * otherwise the operand is replaced on the stack by a SignableDocumentStream for the path. Errors
 * go through ProtocolMessage.SendError and return true, and success returns false.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class FileSaveAction : ComponentRegistry6, ICustomSerializable
{
    private bool IsLoad = false;
    /// <summary>
    /// IsLoad starts false, so Initialize always runs here and allowedTypes becomes a single
    /// TextSegment2; the serialization constructor does neither.
    /// </summary>
    public FileSaveAction()
    {
        bool isLoadA = !IsLoad;

        if (isLoadA)
        {
            Initialize();

            IsLoad = true;
        }
    }
    public FileSaveAction(SerializationInfo info, StreamingContext context) { }
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580654096);
    }
    void Initialize()
    {
        allowedTypes = new Type[] { typeof(TextSegment2) };
    }
    public override bool Process(ExecutionContext state)
    {
        string fileName = "";
        string _FileName = state.PeekAbei().ToText();
        string fullFileName = state.GetHostLabel();
        bool result;

        // Without a host label the directory stays empty, and IsInDirectory then checks against
        // the current directory.
        if (fullFileName != null)
        {
            fileName = System.IO.Path.GetDirectoryName(fullFileName) + System.IO.Path.DirectorySeparatorChar;
        }
        try
        {
            if (state.IsDebuggerAttached())
            {
                Console.WriteLine(StringDecoder2.GetString(1581228562) + fileName + _FileName);
            }

            // GetFullPath collapses . and .. segments before the containment check, so a name like
            // ../x is compared in its resolved form.
            string filePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(fileName, _FileName));
            if (!IsInDirectory(fileName, filePath))
            {
                ProtocolMessage.SendError(state, new TypeNameOperation2());
                return true;
            }

            SignableDocumentStream stream = new SignableDocumentStream(filePath);
            stream.Disable();
            state.GetValueStackView().Pop();
            ((ObjectArrayList)state.GetValueStackView()).Append(stream);
            result = false;
        }
        catch (System.IO.FileNotFoundException)
        {
            // FileNotFoundException derives from IOException, so this handler must stay before the
            // IOException one to report its own error type.
            ProtocolMessage.SendError(state, new TypeNameOperation2());
            result = true;
        }
        catch (System.IO.IOException)
        {
            ProtocolMessage.SendError(state, new DescribedItem3());
            result = true;
        }
        return result;
    }

    private static bool IsInDirectory(string directory, string fullPath)
    {
        string root = System.IO.Path.GetFullPath(string.IsNullOrEmpty(directory) ? "." : directory);
        // The root is normalized to end in exactly one separator, so a directory /data does not
        // admit /database/x; the comparison is ordinal and case-sensitive.
        root = System.IO.Path.TrimEndingDirectorySeparator(root) + System.IO.Path.DirectorySeparatorChar;
        return fullPath.StartsWith(root, StringComparison.Ordinal);
    }
}
