/*
 * Compares two inputs under a Strategy whose Identity picks the method, and returns a
 * NameListField pairing a match flag with a message for each difference found. CompareByMode takes
 * two file paths and loads them, while CompareNodes takes two already-loaded ItemCollection22
 * values. Both hand off to CompareElements, CompareMarkers or ComparePackages according to
 * Identity, and CompareByMode also has a whole-text path. Each text check goes through
 * AreEquivalent, and some checks add fallbacks: CompareTrimmed retries after a substitution, and
 * ComparePackages retries titles after ApplyReplacements. GetFlags and Invoke expose these methods
 * to the DynamicMemberBase dispatch by hash.
 */
using System;

internal sealed class ValueComparer4 : DynamicMemberBase
{
    public ValueComparer4()
    {
        Initialize(this);
    }

    protected static void Initialize(ValueComparer4 instance)
    {
    }

    /// <summary>
    /// Runs RemoveDelimitedSpans for three markers in turn; each pass works on the previous pass's
    /// output, so their order can matter.
    /// </summary>
    public static string ApplyReplacements(string text)
    {
        text = RemoveDelimitedSpans(text, StringDecoder2.GetString(1579419776));
        text = RemoveDelimitedSpans(text, StringDecoder2.GetString(1579419792));
        text = RemoveDelimitedSpans(text, StringDecoder2.GetString(1579419815));
        return text;
    }

    /// <summary>
    /// For each occurrence of marker, deletes the seven characters after it when the seventh is a
    /// specific decoded character and a closing string follows, keeping the content and the closing
    /// string. Example: a 2-character marker at index 0, a check character at 8 and a closing
    /// string at 15 in a 20-character text give head text[0..2), content text[9..15) and tail
    /// text[15..], 13 characters in all, and the search resumes at 8, where the closing string now
    /// sits.
    /// </summary>
    public static string RemoveDelimitedSpans(string text, string marker)
    {
        int start = 0;
        while (true)
        {
            int found = StringFunctions.IndexOfTextFrom(text, marker, new OptionalValue<int>(start, true));
            if (found == -1)
            {
                break;
            }
            int afterMarker = found + marker.Length;
            // Needs at least eight characters after the marker; this ends the whole scan, since
            // any later occurrence lies even closer to the end.
            if (afterMarker + 7 >= text.Length)
            {
                break;
            }
            int checkIndex = afterMarker + 6;
            if (checkIndex >= text.Length || StringFunctions.CharAt(text, checkIndex) != StringDecoder2.GetString(1580665414))
            {
                // No match at this occurrence, so the search resumes just past the marker.
                start = afterMarker;
            }
            else
            {
                int contentStart = checkIndex + 1;
                int end = StringFunctions.IndexOfTextFrom(text, StringDecoder2.GetString(1580700880), new OptionalValue<int>(contentStart, true));
                if (end == -1)
                {
                    // With no closing string from here on, no later occurrence can match either,
                    // so the scan stops.
                    break;
                }
                string content = StringFunctions.SliceOptional(text, contentStart, new OptionalValue<int>(end, true));
                string head = StringFunctions.SliceOptional(text, 0, new OptionalValue<int>(afterMarker, true));
                string tail = StringFunctions.SliceOptional(text, end, default(OptionalValue<int>));
                text = StringOps.Concat(StringOps.Concat(head, content), tail);
                // Resumes at the closing string's new position, so the kept content is not scanned
                // again.
                start = afterMarker + content.Length;
            }
        }
        return text;
    }

    /// <summary>
    /// Compares by splitting both strings on the same decoded separator, formatting the parts with
    /// an empty string and comparing the results with ==. A null on either side throws the
    /// exception that WrappedException.Unwrap yields for a decoded message.
    /// </summary>
    public static bool AreEquivalent(string left, string right)
    {
        if (left == null || right == null)
        {
            throw (Exception)WrappedException.Unwrap(StringDecoder2.GetString(1579419831));
        }
        return StringFunctions.SplitText(left, StringDecoder2.GetString(1580706482)).Format(string.Empty)
            == StringFunctions.SplitText(right, StringDecoder2.GetString(1580706482)).Format(string.Empty);
    }

    public static ByteBuffer ParseSource(string path)
    {
        // Checks existence first, so a missing file fails with a descriptive message before the
        // whole file is read as bytes.
        ValidateNotEmpty(path);
        return FileHelper.ReadBinary(path);
    }

    public static void ValidateNotEmpty(string path)
    {
        // Throws when the path does not exist, with a message that holds the path both as given
        // and as resolved against the current directory.
        if (!FileSystemHelper.PathExists(path))
        {
            string message = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1580695831), path), StringDecoder2.GetString(1579420482));
            throw (Exception)WrappedException.Unwrap(StringOps.Concat(StringOps.Concat(message, FileSystemHelper.ResolveFromCurrentDirectory(path)), StringDecoder2.GetString(1580704161)));
        }
    }

    public bool Matches(string left, string right, Strategy mode)
    {
        // Keeps only the match flag and drops the difference messages.
        return CompareByMode(left, right, mode).IsEnabled;
    }

    public bool MatchNodes(ItemCollection22 left, ItemCollection22 right, Strategy mode)
    {
        return CompareNodes(left, right, mode).IsEnabled;
    }

    public NameListField CompareNodes(ItemCollection22 left, ItemCollection22 right, Strategy mode)
    {
        // An empty right-hand collection never matches, even when the left one is empty too; a
        // left that alone is empty is caught by the count check below.
        if (right.GetCount() == 0)
        {
            return new NameListField(new OptionalValue<bool>(false, true), new DynamicArray<string>(new string[] { StringDecoder2.GetString(1579420543) }));
        }
        if (right.GetCount() != left.GetCount())
        {
            return new NameListField(new OptionalValue<bool>(false, true), new DynamicArray<string>(new string[] { StringDecoder2.GetString(1579420417) }));
        }
        // Identity 1 and 2 compare as ScriptContext4, 3 by title through ExportWriter and 5 as
        // PackageDocument; 4 and any other value, including 0 and 6, count as a match with no
        // messages.
        switch (mode.Identity)
        {
            case 1:
            case 2:
                return CompareElements(
                    new ScriptContext4((string)null, (ByteBuffer)null, left, default(OptionalValue<bool>), default(OptionalValue<bool>), (Strategy)null),
                    new ScriptContext4((string)null, (ByteBuffer)null, right, default(OptionalValue<bool>), default(OptionalValue<bool>), (Strategy)null));
            case 3:
                return CompareMarkers(new ExportWriter((string)null, (ByteBuffer)null, left), new ExportWriter((string)null, (ByteBuffer)null, right));
            case 5:
                return ComparePackages(new PackageDocument((string)null, (ByteBuffer)null, left), new PackageDocument((string)null, (ByteBuffer)null, right));
            case 4:
            default:
                return new NameListField(new OptionalValue<bool>(true, true), new DynamicArray<string>(new string[0]));
        }
    }

    public NameListField CompareElements(ScriptContext4 left, ScriptContext4 right)
    {
        bool matches;
        DynamicArray<string> messages = new DynamicArray<string>();
        // The four top-level checks all run, so every top-level difference is reported. Entries
        // and sections are walked index by index only when all four passed, and that walk relies
        // on the entry counts being equal.
        matches = AreEquivalent(right.GetText(), left.GetText());
        if (!matches)
        {
            messages.Add(StringDecoder2.GetString(1579420449));
        }
        if (right.entries.Count != left.entries.Count)
        {
            messages.Add(StringDecoder2.GetString(1579420630));
            matches = false;
        }
        if (!AreEquivalent(right.header.GetValue(right), left.header.GetValue(left)))
        {
            messages.Add(StringDecoder2.GetString(1579420556));
            matches = false;
        }
        if (!AreEquivalent(right.tracker.GetContent(), left.tracker.GetContent()))
        {
            messages.Add(StringDecoder2.GetString(1579420580));
            matches = false;
        }
        if (matches)
        {
            int entryCount = right.entries.Count;
            for (int index = 0; index < entryCount; index++)
            {
                if (!AreEquivalent(((ProfileReport)right.entries[index]).GetValue(null), ((ProfileReport)left.entries[index]).GetValue(null)))
                {
                    // Messages number items from 1, so entry index 0 is reported as 1.
                    messages.Add(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1580205573), StringOps.Stringify(index + 1)), StringDecoder2.GetString(1579420247)));
                    matches = false;
                }
            }
            // Walks as many sections as the right side has and indexes the left side at the same
            // positions.
            int sectionCount = right.sections.Count;
            for (int index = 0; index < sectionCount; index++)
            {
                TrackReport leftSection = (TrackReport)left.sections[index];
                TrackReport rightSection = (TrackReport)right.sections[index];
                // A missing left section, or one whose text is null, is reported once and ends the
                // section walk.
                if (leftSection == null || leftSection.ToString(null) == null)
                {
                    messages.Add(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579420277), StringOps.Stringify(index + 1)), StringDecoder2.GetString(1579420170)));
                    matches = false;
                    break;
                }
                if (!AreEquivalent(rightSection.ToString(null), leftSection.ToString(null)))
                {
                    messages.Add(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579420181), StringOps.Stringify(index + 1)), StringDecoder2.GetString(1579420197)));
                    matches = false;
                }
                // Settings use CompareTrimmed, which also accepts strings that match after one
                // substitution.
                if (!CompareTrimmed(rightSection.Settings.GetValue(null), leftSection.Settings.GetValue(null)))
                {
                    messages.Add(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579420366), StringOps.Stringify(index + 1)), StringDecoder2.GetString(1579420197)));
                    matches = false;
                }
            }
        }
        return new NameListField(new OptionalValue<bool>(matches, true), messages);
    }

    public bool CompareTrimmed(string left, string right)
    {
        // Accepts a direct match first; otherwise it replaces one decoded string with another in
        // both inputs and compares again.
        if (AreEquivalent(left, right))
        {
            return true;
        }
        return AreEquivalent(
            StringHelpers.ReplaceText(left, StringDecoder2.GetString(1580671414), StringDecoder2.GetString(1580695772)),
            StringHelpers.ReplaceText(right, StringDecoder2.GetString(1580671414), StringDecoder2.GetString(1580695772)));
    }

    public NameListField ComparePackages(PackageDocument left, PackageDocument right)
    {
        DynamicArray<string> messages = new DynamicArray<string>();
        // Titles match directly or after ApplyReplacements on both sides; either way at most one
        // title message is added.
        bool matches = AreEquivalent(left.GetCoreTitle(), right.GetCoreTitle());
        if (!matches)
        {
            matches = AreEquivalent(ApplyReplacements(left.GetCoreTitle()), ApplyReplacements(right.GetCoreTitle()));
        }
        if (!matches)
        {
            messages.Add(StringDecoder2.GetString(1579420378));
        }
        // Resources and document title are checked whatever the title result was, and each adds
        // its own message.
        if (!AreEquivalent(left.GetResources().GetContent(), right.GetResources().GetContent()))
        {
            matches = false;
            messages.Add(StringDecoder2.GetString(1579420299));
        }
        if (!AreEquivalent(left.GetDocumentTitle(), right.GetDocumentTitle()))
        {
            matches = false;
            messages.Add(StringDecoder2.GetString(1579420350));
        }
        return new NameListField(new OptionalValue<bool>(matches, true), messages);
    }

    public NameListField CompareMarkers(ExportWriter left, ExportWriter right)
    {
        DynamicArray<string> messages = new DynamicArray<string>();
        // Only the titles are compared for this kind.
        bool matches = AreEquivalent(left.GetTitle(), right.GetTitle());
        if (!matches)
        {
            messages.Add(StringDecoder2.GetString(1579423086));
        }
        return new NameListField(new OptionalValue<bool>(matches, true), messages);
    }

    public NameListField CompareStrings(string left, string right)
    {
        DynamicArray<string> messages = new DynamicArray<string>();
        // Compares the two whole strings and adds at most one message.
        bool matches = AreEquivalent(right, left);
        if (!matches)
        {
            messages.Add(StringDecoder2.GetString(1579422977));
        }
        return new NameListField(new OptionalValue<bool>(matches, true), messages);
    }

    public NameListField CompareByMode(string left, string right, Strategy mode)
    {
        // Inputs are file paths. The structured kinds read bytes through ParseSource, which checks
        // existence first, while 0, 4 and 6 read both files as text and compare them whole. Any
        // other identity is a match with no messages, and neither file is read.
        switch (mode.Identity)
        {
            case 1:
            case 2:
                return CompareElements(
                    new ScriptContext4((string)null, ParseSource(left), (ItemCollection22)null, default(OptionalValue<bool>), default(OptionalValue<bool>), (Strategy)null),
                    new ScriptContext4((string)null, ParseSource(right), (ItemCollection22)null, default(OptionalValue<bool>), default(OptionalValue<bool>), (Strategy)null));
            case 3:
                return CompareMarkers(new ExportWriter((string)null, ParseSource(left), (ItemCollection22)null), new ExportWriter((string)null, ParseSource(right), (ItemCollection22)null));
            case 5:
                return ComparePackages(new PackageDocument((string)null, ParseSource(left), (ItemCollection22)null), new PackageDocument((string)null, ParseSource(right), (ItemCollection22)null));
            case 0:
            case 4:
            case 6:
                return CompareStrings(FileHelper.ReadAllText(left), FileHelper.ReadAllText(right));
        }
        return new NameListField(new OptionalValue<bool>(true, true), new DynamicArray<string>(new string[0]));
    }

    public override object GetFlags(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
    {
        // Maps each known member hash to a TargetMethodBinding that carries this instance, a
        // decoded name and the hash; unknown hashes go to the base class. Invoke handles the same
        // hashes.
        switch (hash)
        {
            case 1120258034:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579423178), 1120258034);
            case 941719077:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579423207), 941719077);
            case 1708104583:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579423217), 1708104583);
            case 1163364798:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579423124), 1163364798);
            case 252212074:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579422811), 252212074);
            case 245516825:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579423188), 245516825);
            case 225460171:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579422797), 225460171);
            case 57219237:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579423028), 57219237);
            case 178113323:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579423142), 178113323);
            default:
                return base.GetFlags(field, hash, throwErrors, isCheck, handleProperties);
        }
    }

    public override object Invoke(string field, int hash, object[] args)
    {
        // Unpacks the arguments by position for the hash, turning string arguments into text with
        // StringOps.Stringify and casting the rest; the hashes are the same ones GetFlags binds.
        switch (hash)
        {
            case 1120258034:
                return CompareStrings(StringOps.Stringify(args[0]), StringOps.Stringify(args[1]));
            case 941719077:
                return ComparePackages((PackageDocument)args[0], (PackageDocument)args[1]);
            case 1708104583:
                return CompareTrimmed(StringOps.Stringify(args[0]), StringOps.Stringify(args[1]));
            case 1163364798:
                return CompareElements((ScriptContext4)args[0], (ScriptContext4)args[1]);
            case 252212074:
                return Matches(StringOps.Stringify(args[0]), StringOps.Stringify(args[1]), (Strategy)args[2]);
            case 57219237:
                return CompareByMode(StringOps.Stringify(args[0]), StringOps.Stringify(args[1]), (Strategy)args[2]);
            case 245516825:
                return CompareMarkers((ExportWriter)args[0], (ExportWriter)args[1]);
            case 178113323:
                return CompareNodes((ItemCollection22)args[0], (ItemCollection22)args[1], (Strategy)args[2]);
            case 225460171:
                return MatchNodes((ItemCollection22)args[0], (ItemCollection22)args[1], (Strategy)args[2]);
            default:
                return base.Invoke(field, hash, args);
        }
    }
}
