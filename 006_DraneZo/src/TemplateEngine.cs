/*
 * Parses a template string once into a tree of nodes and renders it any number of times against a
 * dictionary of named values. In the text, {…} is a tag, […] a conditional section, | starts
 * another alternative in the current section, and \ makes the next character literal. A tag is
 * split by a separator pattern into a key, an optional helper name and an optional argument, and
 * helpers come from factories registered statically by name. When rendering, a section appears
 * only if all of its nodes apply, meaning their values are non-null. With alternatives, only the
 * first branch that applies is rendered. Values go through WriteValue.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class TemplateEngine
{
    /// <summary>
    /// Regex pattern used by CreateNode to split a tag into key, helper name and argument.
    /// </summary>
    internal static string separatorPattern = StringDecoder2.GetString(1579536903);
    private static Dictionary<string, IHelperFactory> helperFactories = new Dictionary<string, IHelperFactory>();
    private static List<PairFormatter> formatters = new List<PairFormatter>();
    private static Dictionary<string, IValueSource> valueSources = new Dictionary<string, IValueSource>();
    private SectionNode rootSection;
    /// <summary>
    /// Registration is keyed by each factory's Name(), so two factories with the same name would
    /// make Dictionary.Add throw when the type initialises.
    /// </summary>
    static TemplateEngine()
    {
        IHelperFactory keyValueFactory = new KeyValuePattern.KeyValuePatternFactory();
        helperFactories.Add(keyValueFactory.Name(), keyValueFactory);
        IHelperFactory charKeyFactory = new CharKeyCondition.CharKeyConditionFactory();
        helperFactories.Add(charKeyFactory.Name(), charKeyFactory);
        IHelperFactory fieldReferenceFactory = new FieldReference.FieldReferenceFactory();
        helperFactories.Add(fieldReferenceFactory.Name(), fieldReferenceFactory);
        IHelperFactory conditionalTextFactory = new ConditionalText.ConditionalTextFactory();
        helperFactories.Add(conditionalTextFactory.Name(), conditionalTextFactory);
        formatters.Add(new PairFormatter());
        IValueSource nullValueSource = new Node10.NullValueSource();
        // Value sources are looked up by their Key() as a string when a ValueNode is built.
        valueSources.Add((string)nullValueSource.Key(), nullValueSource);
    }

    public TemplateEngine(ICharSource str)
    {
        Parse(str);
    }

    private void Parse(ICharSource str)
    {
        rootSection = new SectionNode(false);
        StringBuilder current = new StringBuilder();
        // Parsing starts at index 0 with a non-conditional root, so unbracketed top-level text
        // always renders.
        ParseBlock(str, rootSection, current, 0);
    }

    /// <summary>
    /// Consumes characters into root from index i and returns how many it used; the caller adds
    /// that count to its own index. Nested sections recurse and share the same text buffer.
    /// </summary>
    private int ParseBlock(ICharSource src, SectionNode root, StringBuilder current, int i)
    {
        int start = i;
        int len = src.GetLength();
        // Cleared when a ']' closes this block, which stops the loop after the bracket has been
        // consumed.
        bool interObjIsEmpty = true;
        while (i < len)
        {
            if (!interObjIsEmpty) break;
            char c = src.GetCharAt(i);
            switch (c)
            {
                // Pending literal text is flushed first so the tag node follows it in order.
                case '{':
                    if (current.Length > 0)
                    {
                        root.Add(new TextNode(current.ToString()));
                        current.Length = 0;
                    }
                    i++;
                    int stack = 1;
                    // Braces are counted so nested pairs stay inside the tag text. "{a{b}c}"
                    // yields "a{b}c"; a tag with no closing brace takes the rest of the string.
                    for (; i < len; ++i)
                    {
                        c = src.GetCharAt(i);
                        if (c == '{') stack++;
                        else if (c == '}')
                        {
                            stack--;
                            if (stack == 0)
                            {
                                i++;
                                break;
                            }
                        }
                        current.Append(c);
                    }
                    root.Add(CreateNode(current.ToString()));
                    current.Length = 0;
                    break;
                // A '[' opens a conditional SectionNode, and the recursive call fills it up to the
                // matching ']'.
                case '[':
                    {
                        if (current.Length > 0)
                        {
                            root.Add(new TextNode(current.ToString()));
                            current.Length = 0;
                        }
                        i++;
                        SectionNode n = new SectionNode(true);
                        root.Add(n);
                        // The recursion returns characters consumed from just after '[', so i
                        // lands after the matching ']'.
                        i += ParseBlock(src, n, current, i);
                        break;
                    }
                case ']':
                    i++;
                    interObjIsEmpty = false;
                    break;
                case '\\':
                    // A trailing backslash with nothing after it is kept as a literal backslash.
                    if (i < len - 1)
                    {
                        c = src.GetCharAt(++i);
                    }
                    current.Append(c);
                    i++;
                    break;
                // A '|' ends the current branch and opens a new one via AddElse.
                case '|':
                    if (current.Length > 0)
                    {
                        root.Add(new TextNode(current.ToString()));
                        current.Length = 0;
                    }
                    root.AddElse();
                    i++;
                    break;
                default:
                    current.Append(c);
                    i++;
                    break;
            }
        }
        if (current.Length > 0)
        {
            root.Add(new TextNode(current.ToString()));
            current.Length = 0;
        }
        // The difference from start, not an absolute index, is returned.
        return i - start;
    }

    /// <summary>
    /// One part gives a KeyNode, or a ValueNode when it starts with a fixed marker, whose first
    /// character is dropped. Two or three parts name a helper whose factory builds the node from
    /// the key and the optional argument. Parts after the third are not used.
    /// </summary>
    private INode CreateNode(string str)
    {
        string[] sys = Regex.Split(str, separatorPattern);
        string cur = sys[0];
        if (sys.Length == 1)
        {
            if (cur.StartsWith(StringDecoder2.GetString(1580711850))) return new ValueNode(cur.Substring(1));
            return new KeyNode(cur);
        }
        string fn = sys[1];
        IHelperFactory fun;
        helperFactories.TryGetValue(fn, out fun);
        // An unknown helper name fails during parsing rather than when rendering.
        if (fun == null) throw new ArgumentException(StringDecoder2.GetString(1579536916) + fn);
        if (sys.Length == 2) return fun.Create(cur, null);
        return fun.Create(cur, sys[2]);
    }

    private static IValueSource GetValueSource(string key)
    {
        IValueSource source;
        valueSources.TryGetValue(key, out source);
        return source;
    }

    /// <summary>
    /// Renders into a fresh builder and returns the text.
    /// </summary>
    public string Render(Dictionary<string, object> param)
    {
        StringBuilder str = new StringBuilder();
        Render(param, str);
        return str.ToString();
    }

    public void Render(Dictionary<string, object> param, StringBuilder str)
    {
        rootSection.Render(str, param);
    }

    /// <summary>
    /// Strings are appended directly. Other values use the first registered formatter that accepts
    /// them, or StringBuilder.Append when none does.
    /// </summary>
    public static void WriteValue(object obj, StringBuilder str)
    {

        if (obj is string)
        {
            str.Append(obj);
        }
        else
        {
            bool found = false;
            IEnumerator<PairFormatter> enumerator = formatters.GetEnumerator();
            while (enumerator.MoveNext())
            {
                PairFormatter j = enumerator.Current;
                if (j.CanFormat(obj))
                {
                    j.Format(str, obj);
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                str.Append(obj);
            }
        }
    }

    /// <summary>
    /// Replaces every occurrence of one fixed string with another fixed string.
    /// </summary>
    internal static string ReplaceMarkers(string str)
    {
        return str.Replace(StringDecoder2.GetString(1579537095), StringDecoder2.GetString(1580709144));
    }

    private sealed class TextNode : INode
    {
        private string text;
        public TextNode(string str)
        {
            this.text = str;
        }
        public void Render(StringBuilder str, Dictionary<string, object> param)
        {
            str.Append(text);
        }
        public bool Applies(Dictionary<string, object> param)
        {
            return true;
        }
        public string GetText()
        {
            return text;
        }
    }

    /// <summary>
    /// Holds child nodes in order. Once AddElse is called, each child is itself a branch section
    /// and new nodes go into the last branch.
    /// </summary>
    private sealed class SectionNode : INode
    {
        private List<INode> nodes = new List<INode>();
        private bool conditional = false;
        private bool hasAlternatives = false;
        public SectionNode(bool tst)
        {
            this.conditional = tst;
        }
        private SectionNode(List<INode> lst)
        {
            nodes.AddRange(lst);
            conditional = true;
        }
        public void Add(INode j)
        {
            // A null node, for example from a helper factory's Create, fails here during parsing
            // instead of during rendering.
            if (j == null) throw new NullReferenceException(StringDecoder2.GetString(1579537305));
            // With alternatives, nodes are appended to the newest branch, which is the last entry
            // in nodes.
            if (hasAlternatives)
            {
                ((SectionNode)nodes[nodes.Count - 1]).Add(j);
                return;
            }
            nodes.Add(j);
        }
        /// <summary>
        /// The first call moves the existing nodes into a conditional branch; each call then adds
        /// an empty branch. For "[{a}|{b}]", nodes becomes [branch(a), branch(b)].
        /// </summary>
        public void AddElse()
        {
            if (!hasAlternatives)
            {
                var lst = nodes;
                nodes = new List<INode>();
                nodes.Add(new SectionNode(lst));
                hasAlternatives = true;
            }
            nodes.Add(new SectionNode(true));
        }
        public void Render(StringBuilder str, Dictionary<string, object> param)
        {
            // Only the first branch that applies renders; if none applies, nothing is written.
            if (hasAlternatives)
            {
                foreach (INode i in nodes)
                {
                    if (i.Applies(param))
                    {
                        i.Render(str, param);
                        return;
                    }
                }
            }
            else if (Applies(param))
            {
                foreach (INode i in nodes)
                {
                    i.Render(str, param);
                }
            }
        }
        /// <summary>
        /// With alternatives, the section applies if any branch does. A conditional section needs
        /// every child to apply. Text nodes always apply, so a section containing only text always
        /// renders.
        /// </summary>
        public bool Applies(Dictionary<string, object> param)
        {
            if (hasAlternatives)
            {
                foreach (INode i in nodes)
                {
                    if (i.Applies(param)) return true;
                }
                return false;
            }
            if (conditional)
            {
                foreach (INode i in nodes)
                {
                    if (!i.Applies(param)) return false;
                }
            }
            return true;
        }
        public override string ToString()
        {
            return nodes.ToString();
        }
    }

    /// <summary>
    /// Renders a value taken from a registered value source rather than from the parameter
    /// dictionary.
    /// </summary>
    private sealed class ValueNode : INode
    {
        private IValueSource source;
        public ValueNode(string str)
        {
            // The source is resolved when the template is parsed, and an unknown key throws
            // ArgumentException.
            this.source = TemplateEngine.GetValueSource(str);
            if (this.source == null) throw new ArgumentException(StringDecoder2.GetString(1579537341) + str);
        }
        public void Render(StringBuilder str, Dictionary<string, object> param)
        {
            TemplateEngine.WriteValue(source.GetValue(param), str);
        }
        /// <summary>
        /// Calls GetValue again, separately from Render, so the source is queried once to test and
        /// once to write.
        /// </summary>
        public bool Applies(Dictionary<string, object> param)
        {
            return source.GetValue(param) != null;
        }
        public string GetTagText()
        {
            string res = StringDecoder2.GetString(1579536964);
            object key = source.Key();
            string keyText = null;
            // A null key leaves keyText null, which string concatenation treats as empty.
            if (key != null) keyText = key.ToString();
            return res + keyText + StringDecoder2.GetString(1580711058);
        }
    }

    private sealed class KeyNode : INode
    {
        private string key;
        public KeyNode(string str)
        {
            this.key = str;
        }
        public void Render(StringBuilder str, Dictionary<string, object> param)
        {
            // Unlike Applies, rendering a key that is missing from the dictionary throws
            // ArgumentException.
            if (!param.ContainsKey(key)) throw new ArgumentException(StringDecoder2.GetString(1579536991) + key);
            TemplateEngine.WriteValue(param[key], str);
        }
        /// <summary>
        /// A missing key counts like a null value, so inside a section it is a skip, not an error.
        /// </summary>
        public bool Applies(Dictionary<string, object> param)
        {
            object value;
            param.TryGetValue(key, out value);
            return value != null;
        }
        public string GetTagText()
        {
            return StringDecoder2.GetString(1580711842) + key + StringDecoder2.GetString(1580711058);
        }
    }

    internal interface IValueFormatter
    {
        void Format(StringBuilder str, object obj);
        bool CanFormat(object obj);
    }

    internal interface IHelperFactory
    {
        INode Create(string name, string param);
        string Name();
    }

    internal interface IValueSource
    {
        object GetValue(Dictionary<string, object> param);
        object Key();
    }

    /// <summary>
    /// Applies decides whether an enclosing conditional section or branch is rendered; Render
    /// appends the node's output.
    /// </summary>
    internal interface INode
    {
        void Render(StringBuilder str, Dictionary<string, object> param);
        bool Applies(Dictionary<string, object> param);
    }
}
