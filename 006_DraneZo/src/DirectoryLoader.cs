/*
 * Runs a stored procedure once for each file-system entry that matches a path pattern taken from
 * the evaluation stack. The first Execute call on an instance built without a procedure does the
 * setup. It reads the buffer, the procedure and the pattern, lists the matching entries, and
 * pushes a new DirectoryLoader holding them. Each later Execute on that new instance pushes one
 * entry name and the procedure, then advances index. Once the entries run out, Execute simply
 * returns true.
 */
using System;
using System.IO;

[Serializable]
sealed class DirectoryLoader : Command2, IFileOperation
{
    private int index;
    private string[] entries;
    private ValueList3 procedure;
    private TextSegment6 scratch;

    private DirectoryLoader(string[] foundEntries, ValueList3 proc, TextSegment6 buffer)
    {
        entries = foundEntries;
        procedure = proc;
        scratch = buffer;
        index = 0;
    }

    public override string GetKindName()
    {
        return StringTable5.Lookup(-845027796);
    }

    public override bool Execute(EvalStack stack)
    {
        if (procedure == null)
        {
            // The setup needs a TextSegment6, a ValueList3 and a TextSegment6 on the stack.
            // Otherwise it reports UnsupportedError and stops.
            if (!stack.MatchesTypes(typeof(TextSegment6), typeof(ValueList3), typeof(TextSegment6)))
            {
                DocumentItem.ReportError(stack, new UnsupportedError());
                return true;
            }

            TextSegment6 buffer = stack.PeekAsArrayRef();
            ValueList3 proc = stack.PeekAsOperation();

            string path = stack.PeekAsArrayRef().GetString();
            string template = path;
            if (path.StartsWith(StringTable5.Lookup(-844751658), StringComparison.Ordinal))
            {
                Console.Error.WriteLine(StringTable5.Lookup(-845027641));
                DocumentItem.ReportError(stack, new EmptyResultMarker());
                return true;
            }
            // The directory part is everything up to and including the last separator. For
            // example, a separator at index 5 gives Substring(0, 6). A pattern with no separator
            // uses a fixed directory string.
            if (path.LastIndexOf(StringTable5.Lookup(-844751364), StringComparison.Ordinal) < 0)
            {
                path = StringTable5.Lookup(-845061900);
            }
            else
            {
                int separator = path.LastIndexOf(StringTable5.Lookup(-844751364), StringComparison.Ordinal);
                path = path.Substring(0, separator + 1);
            }

            // found stays null when the directory does not exist. That case is treated like an
            // empty match: the pushed loader gets an empty array, so it pushes nothing and returns
            // true on its first step.
            string[] found = null;
            if (Directory.Exists(path))
            {
                found = Directory.GetFileSystemEntries(path, Pattern.bqng(template));
            }

            if (found == null || found.Length == 0)
            {
                stack.__nabea2c66d3e909f4f17241a1().__n6759cbaf1b2fc70a34d41d40();
                ((ObjectList)stack.__nabea2c66d3e909f4f17241a1()).Push(new DirectoryLoader(new string[0], proc, buffer));
                return false;
            }
            else
            {
                stack.__nabea2c66d3e909f4f17241a1().__n6759cbaf1b2fc70a34d41d40();
                ((ObjectList)stack.__nabea2c66d3e909f4f17241a1()).Push(new DirectoryLoader(found, proc, buffer));
                return false;
            }
        }
        else
        {
            // Each call handles at most one entry. The new name is built in the shared scratch
            // segment before it is pushed.
            if (index < entries.Length)
            {
                TextSegment6 name = scratch.AppendAscii(entries[index]);
                stack.Push((DocumentItem)name);
                ((ObjectList)stack.__nabea2c66d3e909f4f17241a1()).Push(procedure);
                index++;
            }
        }

        return true;
    }
}
