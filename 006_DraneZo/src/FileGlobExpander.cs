/*
 * Expands a file pattern and runs a procedure once per match, in two phases. The first Process
 * call, on an instance with no procedure, takes scratch text, a procedure and a pattern from the
 * context, lists matching entries in the pattern's directory, and replaces the top of the value
 * stack with a new instance holding that list. Each later call on that instance pushes the next
 * entry built on the scratch text, queues the procedure, and advances _index by one.
 */
using System;

[Serializable]
internal sealed class FileGlobExpander : ComponentRegistry6, ICustomSerializable
{
    private int _index;

    private string[] _entries;

    private ArrayNode _procedure;

    private TextSegment2 _scratch;

    private FileGlobExpander(string[] entries, ArrayNode procedure, TextSegment2 scratch)
    {
        _entries = entries;
        _procedure = procedure;
        _scratch = scratch;
        _index = 0;
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580221095);
    }

    public override bool Process(ExecutionContext context)
    {
        if (_procedure == null)
        {
            // Wrong operand types send an error and change nothing else.
            if (!context.CheckOperandTypes(typeof(TextSegment2), typeof(ArrayNode), typeof(TextSegment2)))
            {
                ProtocolMessage.SendError(context, new NameOnlyHandler());
                return true;
            }

            TextSegment2 scratch = context.PeekAbei();
            ArrayNode procedure = context.PeekAnb();
            TextSegment2 pattern = context.PeekAbei();
            string directory = pattern.ToText();
            // A pattern with a particular prefix is refused with a message on standard error and a
            // protocol error.
            if (directory.StartsWith(StringDecoder2.GetString(1580711229), StringComparison.Ordinal))
            {
                Console.Error.WriteLine(StringDecoder2.GetString(1580221106));
                ProtocolMessage.SendError(context, new TypeTokenTwo());
                return true;
            }

            int num;
            // The directory is the text up to and including the last separator string; if it sits
            // at index 4, the first five characters are kept. Without it, a fixed default
            // directory is used.
            if (directory.LastIndexOf(StringDecoder2.GetString(1580711127), StringComparison.Ordinal) < 0)
            {
                directory = StringDecoder2.GetString(1580257129);
            }
            else
            {
                num = directory.LastIndexOf(StringDecoder2.GetString(1580711127), StringComparison.Ordinal);
                directory = directory.Substring(0, num + 1);
            }

            string[] array = null;
            if (System.IO.Directory.Exists(directory))
            {
                array = System.IO.Directory.GetFileSystemEntries(directory, RegexConverter.ToRegexPattern(pattern.ToText()));
            }

            // A missing directory or no match still installs an instance with an empty list, so
            // its next call ends at once.
            if (array == null || array.Length == 0)
            {
                context.GetValueStackView().RemoveLast();
                ((ObjectArrayList)context.GetValueStackView()).Append(new FileGlobExpander(new string[0], procedure, scratch));
                return false;
            }

            context.GetValueStackView().RemoveLast();
            ((ObjectArrayList)context.GetValueStackView()).Append(new FileGlobExpander(array, procedure, scratch));
            return false;
        }

        // Once every entry has been handed out, the call returns true and pushes nothing.
        if (_index >= _entries.Length)
        {
            return true;
        }

        TextSegment2 text = _scratch.AppendAscii(_entries[_index]);
        context.Push(text);
        ((ObjectArrayList)context.GetValueStackView()).Append(_procedure);
        _index++;
        return true;
    }
}
