/*
 * Two unrelated pieces live here. Most ResourceLoader methods send their arguments as an object
 * array, with a fixed key string and EmbeddedResources.GetResourceStream(), to a call on
 * EmbeddedResources.GetOrCreateHandle(), and cast whatever comes back. SectionTransformer reads a
 * whole stream as text and splits it into line-based blocks of three kinds. It then writes back
 * only the comment and object blocks, and after each section-break comment it inserts an index of
 * the objects seen since the previous break, a trailer and an offset. MessageSink accepts visitor
 * calls and ignores them.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections.Generic;
using System.Reflection;

internal sealed class ResourceLoader
{
    private bool loaded;

    /// <summary>
    /// Immutable name/value pair; both fields are set once, in the constructor.
    /// </summary>
    internal struct ResourceEntry
    {
        internal readonly String Name;

        internal readonly String Value;

        internal ResourceEntry(String name, String value)
        {
            this.Name = name;
            this.Value = value;
        }

    }

    
    internal String[] resourceNames;

    
    internal String lookupKey;

    
    internal DateTime startTime;

    
    internal DateTime endTime;

    
    internal ResourceSettings settings;

    
    private static ResourceLoader instance;

    
    internal static NameList<string> primaryList;

    
    internal static NameList<string> secondaryList;

    
    internal static readonly ResourceEntry[] Entries;
    /// <summary>
    /// Runs once, before the type is first used, and makes one forwarded call with no arguments and
    /// no instance.
    /// </summary>
    static ResourceLoader ()
    {
        EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "jPo4ZjlGTS", null);
    }

    
    /// <summary>
    /// Instance methods put this first in the argument array so the handle call receives the loader
    /// as well as the caller's values.
    /// </summary>
    internal void RegisterAssembly(String name, Assembly referencedAssembly, bool neutralCulture)
    {
        EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "FQ2??jlGTP", new object[] {this, name, referencedAssembly, neutralCulture});
    }

    
    internal void RegisterAssemblyName(String name, Assembly referencedAssembly)
    {
        EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "(#n95jlGTP", new object[] {this, name, referencedAssembly});
    }

    
    internal static void RunSetup()
    {
        EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "Y2\\L$jlGTP", null);
    }

    
    private static Stream OpenResource(String name, Assembly referencedAssembly)
    {
        return (Stream) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "C?\":5jlGSc", new object[] {name, referencedAssembly});
    }

    
    internal void RegisterStream(Stream stream)
    {
        EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "%H?F-jlGSa", new object[] {this, stream});
    }

    
    internal static ResourceSettings LoadSettings()
    {
        return (ResourceSettings) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "c/[jDjlGV$", null);
    }

    
    internal static ResourceSettings LoadDefaults()
    {
        return (ResourceSettings) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "CuaR8jlGV%", null);
    }

    
    internal bool IsValidStream(Stream stream)
    {
        return (bool) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "&*)^0jlGV\"", new object[] {this, stream});
    }

    
    internal static String ResolveName(String name)
    {
        return (String) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "$fg:,jlGUV", new object[] {name});
    }

    
    internal static bool MatchesPair(String first, String second)
    {
        return (bool) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "9B5'ljlGUS", new object[] {first, second});
    }

    
    internal static bool MatchesTriple(String first, String second, String third)
    {
        return (bool) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "`T-\"<jlGU%", new object[] {first, second, third});
    }

    
    internal static bool MatchesBytes(byte[] first, byte[] second, String name)
    {
        return (bool) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "Lu[OTjlGU*", new object[] {first, second, name});
    }

    
    private static Stream OpenCultureResource(String name, Assembly referencedAssembly, bool preferNeutralResources)
    {
        return (Stream) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "X5i7\"jlGU0", new object[] {name, referencedAssembly, preferNeutralResources});
    }

    
    private static String GetResourcePath(String resourceFileName, Assembly assembly)
    {
        return (String) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "(usZ9jlGU;", new object[] {resourceFileName, assembly});
    }

    
    private static String GetAssemblyLocation(Assembly assembly)
    {
        return (String) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "A)lV/jlGU<", new object[] {assembly});
    }

    
    private static Stream GetManifestStream(Assembly assembly, String resourceName)
    {
        return (Stream) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "46,A\\jlGU<", new object[] {assembly, resourceName});
    }

    
    private static Stream OpenResourceFile(String resourceFileName)
    {
        return (Stream) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), ";WHfsjlGU9", new object[] {resourceFileName});
    }

    
    internal static NameList<string> LoadStringList(string name, string section)
    {
        return (NameList<string>) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "0]V3QjlGU:", new object[] {name, section});
    }

    
    private static XmlNodeList LoadNodes(String name)
    {
        return (XmlNodeList) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "!or>#jlGT\\", new object[] {name});
    }

    
    internal static bool IsKnownName(String name)
    {
        return (bool) EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "K&bnNjlGT]", new object[] {name});
    }

    
    /// <summary>
    /// Plain static field with no locking; it returns null until SetInstance has been called, and a
    /// later SetInstance replaces the earlier loader.
    /// </summary>
    private static ResourceLoader GetInstance()
    {
        return ResourceLoader.instance;
    }

    
    internal static void SetInstance(ResourceLoader loader)
    {
        ResourceLoader.instance = loader;
    }
}
/// <summary>
/// Both interface members are empty, so any notification or context passed here is dropped.
/// </summary>
internal struct MessageSink : IVisitorHost
{
    public void ProcessContext(Element2 context)
    {
    }
    public void HandleNotification(Notification notification)
    {
    }
}
internal sealed partial class SectionTransformer
{
    /// <summary>
    /// One unit of the split text: its characters, its kind, and the output offset set when it is
    /// written.
    /// </summary>
    private sealed class TextBlock
    {
        private String text;

        private BlockKind kind;

        private int position;

        private int index;

        
        internal TextBlock(string text, BlockKind kind)
        {
            // Int32.MinValue means the index has not been parsed yet. A text whose parsed index
            // really is Int32.MinValue is parsed again on every call.
            this.index = Int32.MinValue;
            this.SetText(text);
            this.SetKind(kind);
        }

        
        internal String GetText()
        {
            return this.text;
        }

        
        internal void SetText(String value)
        {
            this.text = value;
        }

        
        internal BlockKind GetKind()
        {
            return this.kind;
        }

        
        private void SetKind(BlockKind value)
        {
            this.kind = value;
        }

        
        internal int GetPosition()
        {
            return this.position;
        }

        
        internal void SetPosition(int value)
        {
            this.position = value;
        }

        
        /// <summary>
        /// Parses lazily and caches the result, so ParseIndex runs only on the first call.
        /// </summary>
        internal int GetIndex()
        {
            if (this.index == Int32.MinValue)
            {
                this.index = this.ParseIndex();
            }
            return this.index;
        }

        
        internal bool IsMarker()
        {
            return this.GetKind() == BlockKind.Object;
        }

        
        internal bool IsHeader()
        {
            return this.GetKind() == BlockKind.Comment;
        }

        
        /// <summary>
        /// A section break is a comment block whose whole text equals one table string; any other
        /// text is an ordinary comment.
        /// </summary>
        internal bool IsSectionBreak()
        {
            if (this.IsHeader())
            {
                return this.GetText() == StringTable.bbaj(1814628415);
            }
            return false;
        }

        
        /// <summary>
        /// Takes the text before the first occurrence of a table string as an int. If that
        /// occurrence starts at position 2, the first two characters are converted. If the string
        /// is absent, IndexOf gives -1 and Substring throws; non-numeric text makes Convert.ToInt32
        /// throw.
        /// </summary>
        private int ParseIndex()
        {
            int num = this.GetText().IndexOf(StringTable.bbaj(1815081244));
            return Convert.ToInt32(this.GetText().Substring(0, num));
        }

        
        /// <summary>
        /// Uses the same three-character table string that SplitBlocks uses to detect object
        /// blocks, and returns the text before it; if it is absent, Substring throws.
        /// </summary>
        internal String GetPrefix()
        {
            int num = this.GetText().IndexOf(StringTable.bbaj(1815084293));
            return this.GetText().Substring(0, num);
        }

        public override String ToString()
        {
            return this.GetText();
        }


    }

    
    /// <summary>
    /// Text is decoded and re-encoded with Encoding.Default, and the output stream is written but
    /// not flushed or closed.
    /// </summary>
    internal static void TransformStream(Stream input, Stream output)
    {
        String content = AnnotationFactory.guyc(input, (Encoding) System.Text.Encoding.Default);
        byte[] bytes = System.Text.Encoding.Default.GetBytes(SectionTransformer.Rebuild(content));
        output.Write(bytes, 0, bytes.Length);
    }

    
    private static String Rebuild(String input)
    {
        return SectionTransformer.BuildOutput(SectionTransformer.SplitBlocks(input));
    }

    
    /// <summary>
    /// Character-by-character state machine that starts in the Text state. Every flushed block
    /// resets the state to Text.
    /// </summary>
    private static List<TextBlock> SplitBlocks(String content)
    {
        List<TextBlock> result = new List<TextBlock>();
        BlockKind next_state = BlockKind.Text;
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < content.Length; i++)
        {
            char c = content[i];
            // A newline ends Text and Comment blocks and is not kept. "a\r\nb" gives the blocks
            // "a", "" and "b", because the empty buffer is flushed again at '\n'.
            if (c == '\r' || c == '\n')
            {
                if (next_state == BlockKind.Comment)
                {
                    SectionTransformer.AddBlock(result, sb, ref next_state);
                    continue;
                }
                else if (next_state == BlockKind.Text)
                {
                    SectionTransformer.AddBlock(result, sb, ref next_state);
                    continue;
                }
                else if (next_state == BlockKind.Object && sb.ToString().Contains(StringTable.bbaj(1814627972)))
                {
                    SectionTransformer.AddBlock(result, sb, ref next_state);
                    continue;
                }

            }
            // State changes only while in Text. A '%' anywhere in a Text run turns the rest of
            // that line into a comment, including what came before it on the line.
            if (c == '%' && next_state == BlockKind.Text)
            {
                next_state = BlockKind.Comment;
            }
            else if (next_state == BlockKind.Text && content.Length >= i + 3 && content.Substring(i, 3) == StringTable.bbaj(1815084293))
            {
                next_state = BlockKind.Object;
            }
            sb.Append(content[i]);
        }
        // The last line may have no newline; it is added with whatever state it reached.
        if (sb.Length > 0)
        {
            SectionTransformer.AddBlock(result, sb, ref next_state);
        }
        return result;
    }

    
    /// <summary>
    /// Clears the buffer and resets the state, so the next character starts a fresh Text block.
    /// </summary>
    private static void AddBlock(List<TextBlock> blocks, StringBuilder sb, ref BlockKind state)
    {
        blocks.Add(new TextBlock(sb.ToString(), state));
        sb.Length = 0;
        state = BlockKind.Text;
    }

    
    /// <summary>
    /// Text blocks are dropped. num is the output length after the last written block, which is
    /// where the next inserted section will start.
    /// </summary>
    private static string BuildOutput(List<TextBlock> blocks)
    {
        StringBuilder sb = new StringBuilder();
        int num = 0;
        List<TextBlock> list = new List<TextBlock>();
        for (int i = 0; i < blocks.Count; i++)
        {
            TextBlock block = blocks[i];
            if (block.GetKind() == BlockKind.Comment)
            {
                if (block.IsSectionBreak())
                {
                    // Xref and trailer do not update num, so num still equals the offset where
                    // this xref begins, and AppendStartXref writes that value.
                    SectionTransformer.AppendXref(list, sb);
                    // The size is the highest index among all object blocks before this break, not
                    // only this section's, plus one. With no object blocks it is 1.
                    SectionTransformer.AppendTrailer(blocks, sb, SectionTransformer.GetMaxIndex(blocks, i) + 1);
                    SectionTransformer.AppendStartXref(sb, num);
                    SectionTransformer.AppendBlock(sb, block, ref num);
                    // Only object blocks after this break go into the next index. Objects after
                    // the last break get no index.
                    list.Clear();
                }
                else
                {
                    SectionTransformer.AppendBlock(sb, block, ref num);
                }
            }
            else
            {
                if (block.IsMarker())
                {
                    SectionTransformer.AppendBlock(sb, block, ref num);
                    list.Add(block);
                }
            }
        }
        return sb.ToString();
    }

    
    /// <summary>
    /// Offsets count characters in the builder. They equal byte offsets after encoding only when
    /// each character encodes to one byte.
    /// </summary>
    private static void AppendBlock(StringBuilder sb, TextBlock block, ref int offset)
    {
        block.SetPosition(offset);
        sb.Append(block);
        sb.Append('\r');
        offset = sb.Length;
    }

    
    /// <summary>
    /// For each object block, writes one line with its parsed index and one with its recorded
    /// offset, formatted with a table format string, five zeros and CssValues.gurs.
    /// </summary>
    private static void AppendXref(List<TextBlock> blocks, StringBuilder sb)
    {
        sb.Append(StringTable.bbaj(1814846764));
        sb.Append('\r');
        sb.Append(StringTable.bbaj(1814251200));
        int position;
        for (int i = 0; i < blocks.Count; i++)
        {
            if (blocks[i].IsMarker())
            {
                sb.Append(String.Format(StringTable.bbaj(1814251170), blocks[i].GetIndex()));
                sb.Append('\r');
                position = blocks[i].GetPosition();
                sb.Append(String.Format(StringTable.bbaj(1815065328), position.ToString(StringTable.bbaj(1814801987)), new String('0', 5), CssValues.gurs));
                sb.Append('\r');
            }
        }
    }

    
    private static void AppendTrailer(List<TextBlock> blocks, StringBuilder sb, int size)
    {
        // FindRoot scans every block in the document, not only this section. If nothing matches it
        // returns null, and the prefix is left empty.
        TextBlock root = SectionTransformer.FindRoot(blocks);
        sb.Append(StringTable.bbaj(1814628175));
        sb.Append('\r');
        sb.Append(StringTable.bbaj(1814625830));
        // size comes from GetMaxIndex plus one.
        sb.Append(StringTable.bbaj(1814251190) + size.ToString());
        sb.Append(StringTable.bbaj(1814251195) + (root != null ? root.GetPrefix() : String.Empty) + StringTable.bbaj(1814579288));
        sb.Append(StringTable.bbaj(1814251148) + String.Format(StringTable.bbaj(1814628154), SectionTransformer.CreateId()));
        sb.Append(StringTable.bbaj(1814632460));
        sb.Append('\r');
    }

    
    private static void AppendStartXref(StringBuilder sb, int offset)
    {
        sb.Append(StringTable.bbaj(1814628105));
        sb.Append('\r');
        sb.Append(offset);
        sb.Append('\r');
    }

    
    /// <summary>
    /// Returns the first block, in document order, whose text contains both table strings.
    /// </summary>
    private static TextBlock FindRoot(List<TextBlock> blocks)
    {
        foreach (TextBlock item in blocks)
        {
            if (item.GetText().Contains(StringTable.bbaj(1815064704)))
            {
                TextBlock candidate = item;
                if (candidate.GetText().Contains(StringTable.bbaj(1814589484)))
                {
                    return candidate;
                }
            }
        }
        return null;
    }

    
    /// <summary>
    /// Only blocks before start_ndx are checked. A marker whose text cannot be parsed throws here.
    /// </summary>
    private static int GetMaxIndex(List<TextBlock> blocks, int start_ndx)
    {
        int result = 0;
        for (int i = 0; i < start_ndx; i++)
        {
            if (blocks[i].IsMarker() && blocks[i].GetIndex() > result)
            {
                result = blocks[i].GetIndex();
            }
        }
        return result;
    }

    
    /// <summary>
    /// The current local tick count is turned into decimal text, encoded as UTF-16 little-endian
    /// bytes and hashed. The hash is written as hex with a table string removed, so two calls
    /// within the same tick return the same id.
    /// </summary>
    private static String CreateId()
    {
        long ticks = DateTime.Now.Ticks;
        string s = ticks.ToString();
        byte[] bytes = new UnicodeEncoding().GetBytes(s);
        byte[] value_ = HashProvider.bzch().ComputeHash(bytes);
        return BitConverter.ToString(value_).Replace(StringTable.bbaj(1815073047), String.Empty);
    }
}
