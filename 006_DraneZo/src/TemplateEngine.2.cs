/*
 * Compiles a template string once into a tree of nodes and renders it against a dictionary of
 * named values. Square brackets open optional sections, which render only when every value inside
 * them resolves to non-null. A '|' splits a section into alternatives, and only the first
 * renderable alternative is used. Braces hold a variable, an accessor or a filtered expression,
 * and a backslash escapes the next character. The constructor parses the template into
 * m_statement; Render and RenderTo walk that tree, with CanProcess deciding which optional parts
 * appear. Filters, value renderers and field accessors live in static registries that the static
 * constructor fills once.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class TemplateEngine
{
    #region Inner classes
    /// <summary>
    /// Computes a value from the whole context. GetName gives the key under which the accessor is
    /// registered in FIELD_ACCESSORS.
    /// </summary>
    internal interface IValueAccessor
    {
        object Resolve(Dictionary<string, object> context);
        object GetName();
    }

    /// <summary>
    /// RenderValue consults these in order: the first whose CanRender accepts a value appends it
    /// with Render.
    /// </summary>
    internal interface IValueRenderer
    {
        void Render(StringBuilder builder, object value);
        bool CanRender(object value);
    }

    /// <summary>
    /// Every parsed piece of a template implements this interface. CanProcess tells an enclosing
    /// optional section whether the piece has what it needs, and Render appends the piece's output.
    /// </summary>
    internal interface ITemplateNode
    {
        void Render(StringBuilder builder, Dictionary<string, object> context);
        bool CanProcess(Dictionary<string, object> context);
    }

    /// <summary>
    /// A filter is looked up by the name found after the separator in a brace expression. Create
    /// builds the node from the expression and an optional argument.
    /// </summary>
    internal interface IFilter
    {
        ITemplateNode Create(string expression, string argument);
        string GetName();
    }

    private sealed class VariableTag : ITemplateNode
    {
        private readonly string _variableName;

        public VariableTag(string variableName)
        {
            _variableName = variableName;
        }

        public void Render(StringBuilder builder, Dictionary<string, object> context)
        {
            // Outside optional sections a missing key throws. Inside a required section,
            // CanProcess reports false first, so this point is not reached.
            if (!context.ContainsKey(_variableName))
            {
                throw new ArgumentException(StringTable5.Lookup(-843823100) + _variableName);
            }

            object result = context[_variableName];
            RenderValue(result, builder);
        }

        public bool CanProcess(Dictionary<string, object> context)
        {
            object value;
            context.TryGetValue(_variableName, out value);
            // A key that is present with a null value counts the same as a missing key.
            return !(value == null);
        }

        public string Describe()
        {
            return StringTable5.Lookup(-844751017) + _variableName + StringTable5.Lookup(-844751289);
        }
    }

    /// <summary>
    /// Resolves its value through a named accessor. An unknown name fails while the template is
    /// being parsed, in this constructor, not during rendering.
    /// </summary>
    private sealed class AccessorTag : ITemplateNode
    {
        private readonly IValueAccessor _accessor;

        public AccessorTag(string accessorName)
        {
            _accessor = GetFieldAccessor(accessorName);
            if (_accessor == null)
            {
                throw new ArgumentException(StringTable5.Lookup(-843823002) + accessorName);
            }
        }

        public void Render(StringBuilder builder, Dictionary<string, object> context)
        {
            object result = _accessor.Resolve(context);
            RenderValue(result, builder);
        }

        public bool CanProcess(Dictionary<string, object> context)
        {
            // Inside an optional section CanProcess resolves the value and Render resolves it
            // again, so the accessor runs twice for each rendered section.
            object result = _accessor.Resolve(context);
            return !(result == null);
        }

        public string Describe()
        {
            return StringTable5.Lookup(-843822979) + _accessor.GetName() + StringTable5.Lookup(-844751289);
        }
    }

    /// <summary>
    /// Holds a sequence of nodes. When _requireConditions is false, the section always renders, as
    /// the root does; when it is true, the section renders only if all of its children can process.
    /// After AddAlternative, _statements instead holds alternative subsections, and only the first
    /// of them that can process is rendered.
    /// </summary>
    private sealed class SectionNode : ITemplateNode
    {
        private readonly bool _requireConditions;
        private bool _alternative;
        private List<ITemplateNode> _statements = new List<ITemplateNode>();

        public SectionNode(bool require)
        {
            _requireConditions = require;
        }

        /// <summary>
        /// Wraps the statements gathered before the first '|' as the first alternative; this
        /// alternative always requires its conditions.
        /// </summary>
        private SectionNode(List<ITemplateNode> list)
        {
            _statements.AddRange(list);
            _requireConditions = true;
        }

        /**
         * Add statement into the block
         *
         * @param statement statement to add
         */
        public void AddChild(ITemplateNode statement)
        {
            if (statement == null)
            {
                throw new NullReferenceException(StringTable5.Lookup(-843823038));
            }

            // In alternative mode, new children go into the last alternative, which AddAlternative
            // guarantees is a SectionNode.
            if (_alternative)
            {
                SectionNode bs = (SectionNode)_statements[_statements.Count - 1];
                bs.AddChild(statement);
                return;
            }

            _statements.Add(statement);
        }

        /**
         * Start adding alternative statements
         */
        public void AddAlternative()
        {
            // The first call moves the existing children into a new first alternative, and every
            // call then opens a new, empty alternative. For example, "a|b" ends up as two
            // subsections, one holding the text a and one holding b.
            if (!_alternative)
            {
                List<ITemplateNode> newList = _statements;
                _statements = new List<ITemplateNode>();
                _statements.Add(new SectionNode(newList));
                _alternative = true;
            }

            _statements.Add(new SectionNode(true));
        }

        /**
         * Process statements into the block
         *
         * @param builder
         * @param context context with variables
         */
        public void Render(StringBuilder builder, Dictionary<string, object> context)
        {
            // Renders only the first alternative whose CanProcess is true, so earlier alternatives
            // take priority. If none can process, nothing is written.
            if (_alternative)
            {
                foreach (ITemplateNode statement in _statements)
                {
                    if (!statement.CanProcess(context))
                    {
                        continue;
                    }

                    statement.Render(builder, context);
                    break;
                }
            }
            else
            {
                // A required section in which any child cannot process writes nothing at all,
                // rather than a partial result.
                if (!CanProcess(context))
                {
                    return;
                }

                foreach (ITemplateNode statement in _statements)
                {
                    statement.Render(builder, context);
                }
            }
        }

        /**
         * Return true if block has statements and all the
         * statements can be processed.
         *
         * @param context
         */
        public bool CanProcess(Dictionary<string, object> context)
        {
            // A section split into alternatives can process when at least one of its alternatives
            // can.
            if (_alternative)
            {
                foreach (ITemplateNode statement in _statements)
                {
                    if (statement.CanProcess(context))
                    {
                        return true;
                    }
                }

                return false;
            }

            // Sections that don't require conditions, such as the root, always pass. A required
            // section with no children also passes, since no child fails.
            if (!_requireConditions)
            {
                return true;
            }

            foreach (ITemplateNode statement in _statements)
            {
                if (!statement.CanProcess(context))
                {
                    return false;
                }
            }

            return true;
        }

        public override string ToString()
        {
            return _statements.ToString();
        }
    }

    /// <summary>
    /// Literal text is always processable, so it never hides the section that contains it.
    /// </summary>
    private sealed class TextNode : ITemplateNode
    {
        private readonly string _text;

        public TextNode(string text)
        {
            _text = text;
        }

        public void Render(StringBuilder builder, Dictionary<string, object> context)
        {
            builder.Append(_text);
        }

        public bool CanProcess(Dictionary<string, object> context)
        {
            return true;
        }

        public string GetText()
        {
            return _text;
        }
    }
    #endregion

    /// <summary>
    /// This is the regular-expression pattern passed to Regex.Split. It cuts a brace expression
    /// into the expression, the filter name and an optional argument.
    /// </summary>
    internal static string filterSeparator;

    private static Dictionary<string, IFilter> CONVERTORS;
    private static List<ValueRenderer> VALUE_RENDERERS;
    private static Dictionary<string, IValueAccessor> FIELD_ACCESSORS;
    private SectionNode m_statement;

    /// <summary>
    /// The static constructor fills the registries once, before the class is first used.
    /// Dictionary.Add would throw if two filters reported the same name.
    /// </summary>
    static TemplateEngine()
    {
        filterSeparator = StringTable5.Lookup(-843823044);
        CONVERTORS = new Dictionary<string, IFilter>();
        VALUE_RENDERERS = new List<ValueRenderer>();
        FIELD_ACCESSORS = new Dictionary<string, IValueAccessor>();

        IFilter filter = new OptionRule.OptionRuleFactory();
        CONVERTORS.Add(filter.GetName(), filter);
        filter = new CharValueReader.CharValueReaderFactory();
        CONVERTORS.Add(filter.GetName(), filter);
        filter = new tbb.ThirdFilter();
        CONVERTORS.Add(filter.GetName(), filter);
        filter = new OptionRuleBase.FourthFilter();
        CONVERTORS.Add(filter.GetName(), filter);

        VALUE_RENDERERS.Add(new ValueRenderer());

        IValueAccessor accessor = new Context.DefaultAccessor();
        FIELD_ACCESSORS.Add((string)accessor.GetName(), accessor);
    }

    public TemplateEngine(ICharSequence template)
    {
        ParseTemplate(template);
    }

    private void ParseTemplate(ICharSequence template)
    {
        // The root section does not require conditions, so top-level content always renders.
        m_statement = new SectionNode(false);
        StringBuilder buffer = new StringBuilder();
        ParseBlock(template, m_statement, buffer, 0);
    }

    /// <summary>
    /// Scans from pos and adds nodes to block until an unmatched ']' or the end of the template. It
    /// returns the number of characters consumed, including that ']'. The caller adds this count to
    /// its own position, which is why the method returns result - pos rather than an absolute
    /// index. The buffer is shared across recursion levels, so it is flushed before any nested node
    /// is added.
    /// </summary>
    private int ParseBlock(ICharSequence template, SectionNode block, StringBuilder buffer, int pos)
    {
        int result = pos;
        char ch;

        int length = template.GetLength();
        bool next = true;

        while (result < length)
        {
            if (!next)
            {
                break;
            }

            ch = template.CharAt(result);
            switch (ch)
            {
                // A '[' flushes pending text and then parses the nested optional section
                // recursively; if no closing ']' follows, the section runs to the end of the
                // template.
                case '[':
                    if (buffer.Length > 0)
                    {
                        block.AddChild(new TextNode(buffer.ToString()));
                        buffer.Length = 0;
                    }

                    result++;

                    SectionNode bblock = new SectionNode(true);
                    block.AddChild(bblock);

                    result += ParseBlock(template, bblock, buffer, result);
                    break;
                // Ends the current level and consumes the ']', so the caller resumes after it.
                case ']':
                    result++;
                    next = false;
                    break;
                case '{':
                    if (buffer.Length > 0)
                    {
                        block.AddChild(new TextNode(buffer.ToString()));
                        buffer.Length = 0;
                    }

                    result++;

                    // Counts nested braces, so "{a{b}c}" collects "a{b}c" as one keyword. The
                    // outer closing brace is consumed but not buffered, and an unclosed brace
                    // takes the rest of the template.
                    int embeddedBlockCounter = 1;
                    for (; result < length; result++)
                    {
                        ch = template.CharAt(result);

                        if (ch == '{')
                        {
                            embeddedBlockCounter++;
                        }
                        else if (ch == '}')
                        {
                            embeddedBlockCounter--;
                            if (embeddedBlockCounter == 0)
                            {
                                result++;
                                break;
                            }
                        }

                        buffer.Append(ch);
                    }

                    // The buffer was flushed before the opening brace, so it now holds only the
                    // keyword text.
                    block.AddChild(ParseKeyWord(buffer.ToString()));
                    buffer.Length = 0;
                    break;
                case '\\':
                    // A backslash makes the next character literal, so "\[" adds '[' to the text.
                    // A backslash that is the last character is kept as itself.
                    if (result < length - 1)
                    {
                        result++;
                        ch = template.CharAt(result);
                    }

                    buffer.Append(ch);
                    result++;
                    break;
                // A '|' flushes pending text into the current alternative before the next
                // alternative starts.
                case '|':
                    if (buffer.Length > 0)
                    {
                        block.AddChild(new TextNode(buffer.ToString()));
                        buffer.Length = 0;
                    }

                    block.AddAlternative();
                    result++;

                    break;
                default:
                    buffer.Append(ch);
                    result++;
                    break;
            }
        }

        // Text left at a ']' or at the end of the template becomes the block's last node.
        if (buffer.Length > 0)
        {
            block.AddChild(new TextNode(buffer.ToString()));
            buffer.Length = 0;
        }

        return result - pos;
    }

    /// <summary>
    /// Splits the keyword with filterSeparator. A single part is a plain variable name, or an
    /// accessor name when it starts with the accessor prefix. Two parts name a filter, and a third
    /// part is that filter's argument; any further parts are ignored. An unknown filter name throws
    /// ArgumentException while the template is being parsed.
    /// </summary>
    private ITemplateNode ParseKeyWord(string keyword)
    {
        String[] parts = Regex.Split(keyword, filterSeparator);
        string expression = parts[0];
        if (parts.Length == 1)
        {
            if (expression.StartsWith(StringTable5.Lookup(-844751025)))
            {
                // Substring(1) removes exactly one leading character before the name is looked up
                // as an accessor.
                return new AccessorTag(expression.Substring(1));
            }

            return new VariableTag(expression);
        }

        string pipe = parts[1];

        IFilter convertor;
        CONVERTORS.TryGetValue(pipe, out convertor);
        if (convertor == null)
        {
            throw new ArgumentException(StringTable5.Lookup(-843822899) + pipe);
        }

        if (parts.Length == 2)
        {
            return convertor.Create(expression, null);
        }

        return convertor.Create(expression, parts[2]);
    }

    /// <summary>
    /// Returns null for an unknown name, which AccessorTag turns into an exception.
    /// </summary>
    private static IValueAccessor GetFieldAccessor(string name)
    {
        IValueAccessor accessor;
        FIELD_ACCESSORS.TryGetValue(name, out accessor);
        return accessor;
    }

    /// <summary>
    /// Renders into a fresh StringBuilder; RenderTo appends to a builder the caller already has.
    /// </summary>
    public string Render(Dictionary<string, object> context)
    {
        StringBuilder builder = new StringBuilder();
        RenderTo(context, builder);
        return builder.ToString();
    }

    public void RenderTo(Dictionary<string, object> context, StringBuilder builder)
    {
        m_statement.Render(builder, context);
    }

    /// <summary>
    /// Strings are appended directly. Any other value goes to the first registered renderer whose
    /// CanRender accepts it, or otherwise to StringBuilder.Append(object), which uses the value's
    /// ToString.
    /// </summary>
    public static void RenderValue(object obj, StringBuilder builder)
    {
        if (obj is string)
        {
            builder.Append(obj);
            return;
        }

        bool result = false;
        IValueCell<ValueRenderer> renderers = new ListIterator<ValueRenderer>(VALUE_RENDERERS);
        while (renderers.HasValue())
        {
            IValueRenderer helper = renderers.GetValue();
            if (helper.CanRender(obj))
            {
                helper.Render(builder, obj);
                result = true;
                break;
            }
        }

        if (!result)
        {
            builder.Append(obj);
        }
    }

    /// <summary>
    /// Replaces every occurrence of one looked-up string with another looked-up string.
    /// </summary>
    internal static string ReplaceSpecialChars(string str)
    {
        return str.Replace(StringTable5.Lookup(-843822852), StringTable5.Lookup(-844753871));
    }
}
