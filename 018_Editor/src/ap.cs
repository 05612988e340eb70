/*
 * Parses and stores element attributes, reads URL query strings, and writes an editable document's
 * elements onto presentation slides. AttributeCollection is a case-insensitive keyed list of named
 * values. ParseAttributes walks a run of markup text with a small state machine and collects raw
 * key/value pairs. CreateFromPairs turns those pairs into typed values or plain declarations and
 * records the source span they came from. QueryStringHelper splits a query into a case-insensitive
 * name/value collection and returns first matches. PresentationLoader picks a stylesheet when
 * built; ProcessDocument or ProcessForSave then prepares a target slide and applies a wrapper for
 * each element down a chain of first children.
 */
#pragma warning disable 109
using System;

/// <summary>
/// Keys compare ordinally and ignore case, so KeyedCollection rejects an Add whose key differs only
/// in case from an existing one; ReplaceAttribute is the path that overwrites.
/// </summary>
internal sealed class AttributeCollection : System.Collections.ObjectModel.KeyedCollection<string, INamedValue>, IStringSerializable
{
    /// <summary>
    /// Set only by the private constructor from the parser's unterminated result. It is read
    /// through GetParentFlag, which refuses to answer once no span is held.
    /// </summary>
    private readonly bool spanFlag;
    
    /// <summary>
    /// Built over this collection in both constructors and handed out by GetClassList; the typed
    /// parser feeds it the value of one reserved key.
    /// </summary>
    private readonly AttributeSet classList;
    
    /// <summary>
    /// Source text range the attributes were parsed from; null for collections made with the public
    /// constructor and after ClearParent.
    /// </summary>
    private TextSpan span;
    
    /// <summary>
    /// Creates an empty collection with no source span, so GetParentFlag throws on it.
    /// </summary>
    internal AttributeCollection() : 
            base(System.StringComparer.OrdinalIgnoreCase)
    {
        this.classList = new AttributeSet(this);
    }
    
    /// <summary>
    /// Used only by CreateFromPairs, to record where the parsed text came from and whether it ended
    /// inside an unclosed comment or quote.
    /// </summary>
    private AttributeCollection(TextSpan sourceSpan, bool flag) : 
            base(System.StringComparer.OrdinalIgnoreCase)
    {
        this.classList = new AttributeSet(this);
        this.span = sourceSpan;
        this.spanFlag = flag;
    }
    
    /// <summary>
    /// KeyedCollection calls this on insert to index the item; keys are then matched with the
    /// case-insensitive comparer given to the base.
    /// </summary>
    protected override string GetKeyForItem(INamedValue item)
    {
        return item.GetKey();
    }
    
    public TextSpan GetParent()
    {
        return this.span;
    }
    
    /// <summary>
    /// Meaningful only while a span is held; otherwise it throws InvalidOperationException, so
    /// check GetParent for null first.
    /// </summary>
    public bool GetParentFlag()
    {
        if ((this.span != null))
        {
            return this.spanFlag;
        }
        throw new System.InvalidOperationException(StringResolver.Resolve(-1069100202));
    }
    
    /// <summary>
    /// Returns true only when a span was present and has now been dropped, so a second call returns
    /// false. The flag field keeps its value but can no longer be read.
    /// </summary>
    public bool ClearParent()
    {
        if ((this.span == null))
        {
            return false;
        }
        this.span = null;
        return true;
    }
    
    /// <summary>
    /// Scans items in order for the reserved key, compared case-insensitively, and returns the
    /// first match's value. When the key is absent it returns null, or throws KeyNotFoundException
    /// if throwIfMissing is set.
    /// </summary>
    public string GetValueOrFail(bool throwIfMissing)
    {
        foreach (INamedValue item in this)
        {
            if (item.GetKey().Equals(StringResolver.Resolve(-1069087564), System.StringComparison.OrdinalIgnoreCase))
            {
                return item.GetValue();
            }
        }
        if ((throwIfMissing == false))
        {
            return null;
        }
        throw new System.Collections.Generic.KeyNotFoundException(StringResolver.Resolve(-1069100340));
    }
    
    /// <summary>
    /// True when the reserved key is present with exactly this value; the value match is ordinal
    /// and case-sensitive, unlike the key match.
    /// </summary>
    public bool HasKeyValue(string value)
    {
        foreach (INamedValue item in this)
        {
            if ((item.GetKey().Equals(StringResolver.Resolve(-1069087564), System.StringComparison.OrdinalIgnoreCase) 
                        && item.GetValue().Equals(value)))
            {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Blank values are rejected with ArgumentException before the NamedReference is built. Add is
    /// used, so KeyedCollection throws if the new item's key is already present; SetAttributeValue
    /// is the overwriting counterpart.
    /// </summary>
    public void AddName(string value)
    {
        if (StringHelpers.IsBlank(value))
        {
            throw new System.ArgumentException(string.Format(StringResolver.Resolve(-1069073051), StringResolver.Resolve(-1069100381)), StringResolver.Resolve(-1069100356));
        }
        this.Add(new NamedReference(value));
    }
    
    /// <summary>
    /// Returns true only when a new item was added; false means an existing entry under the
    /// reserved key was updated.
    /// </summary>
    public bool SetAttributeValue(string value)
    {
        if (StringHelpers.IsBlank(value))
        {
            throw new System.ArgumentException(string.Format(StringResolver.Resolve(-1069073051), StringResolver.Resolve(-1069100381)), StringResolver.Resolve(-1069100471));
        }
        bool added;
        // An existing NamedReference is updated in place and keeps its position. Any other item
        // type under the key is removed and a NamedReference is appended, so that entry moves to
        // the end.
        if (this.Contains(StringResolver.Resolve(-1069087564)))
        {
            NamedReference existing = (this[StringResolver.Resolve(-1069087564)] as NamedReference);
            if ((existing != null))
            {
                existing.SetValue(value);
            }
            else
            {
                this.Remove(StringResolver.Resolve(-1069087564));
                this.Add(new NamedReference(value));
            }
            added = false;
        }
        else
        {
            this.Add(new NamedReference(value));
            added = true;
        }
        return added;
    }
    
    /// <summary>
    /// Removes only the first item with the reserved key and stops; returns false when nothing
    /// matches.
    /// </summary>
    public bool RemoveNamedAttribute()
    {
        for (int index = 0; (index < this.Count); index = (index + 1))
        {
            if (this[index].GetKey().Equals(StringResolver.Resolve(-1069087564), System.StringComparison.OrdinalIgnoreCase))
            {
                this.RemoveAt(index);
                return true;
            }
        }
        return false;
    }
    
    public AttributeSet GetClassList()
    {
        return this.classList;
    }
    
    /// <summary>
    /// Returns null instead of throwing when the key is absent; the lookup ignores case through the
    /// base comparer.
    /// </summary>
    public string GetAttributeValue(string key)
    {
        if (this.Contains(key))
        {
            return this[key].GetValue();
        }
        return null;
    }
    
    /// <summary>
    /// Same lookup as GetAttributeValue, but returns the item itself.
    /// </summary>
    public INamedValue GetAttribute(string key)
    {
        if (this.Contains(key))
        {
            return this[key];
        }
        return null;
    }
    
    public bool HasAttributes()
    {
        return (this.Count > 0);
    }
    
    /// <summary>
    /// Only the key is checked for blankness; the value goes to ValueFactory as given. The created
    /// item passes through ReplaceAttribute, so an existing key keeps its position.
    /// </summary>
    public void SetAttribute(string key, string value)
    {
        if (StringHelpers.IsBlank(key))
        {
            throw new System.ArgumentException(StringResolver.Resolve(-1069100474), StringResolver.Resolve(-1069100441));
        }
        INamedValue attribute = ValueFactory.CreateValue(key, value);
        this.ReplaceAttribute(attribute);
    }
    
    /// <summary>
    /// Overwrites the item with the same key at its current index, so serialized order is kept; a
    /// new key is appended. RemoveItem and InsertItem are the KeyedCollection hooks that keep the
    /// key index in step. With items a, b, c, replacing B gives the order a, B, c.
    /// </summary>
    public void ReplaceAttribute(INamedValue attribute)
    {
        if ((attribute == null))
        {
            throw new System.ArgumentNullException(StringResolver.Resolve(-1069100420));
        }
        for (int index = 0; (index < this.Count); index = (index + 1))
        {
            if (this[index].GetKey().Equals(attribute.GetKey(), System.StringComparison.OrdinalIgnoreCase))
            {
                this.RemoveItem(index);
                this.InsertItem(index, attribute);
                return;
            }
        }
        this.Add(attribute);
    }
    
    /// <summary>
    /// Each item serializes itself and is followed by a space, then the final space is trimmed. For
    /// items rendered as x and y the builder holds "x y " and the method returns "x y".
    /// </summary>
    public string Serialize(ISerializationOptions options)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        foreach (INamedValue item in this)
        {
            builder.Append(((IStringSerializable)(item)).Serialize(options));
            builder.Append(' ');
        }
        StringBuilderHelper.TrimEnd(builder, 1);
        return builder.ToString();
    }
    
    /// <summary>
    /// Writes the items separated by single spaces, with no trailing space. An empty collection
    /// writes nothing.
    /// </summary>
    public void SerializeTo(ISerializationOptions options, System.IO.TextWriter writer)
    {
        if ((this.Count == 0))
        {
            return;
        }
        // Writes every item but the last with a trailing space, then the last one alone, because a
        // stream cannot be trimmed afterwards.
        for (int index = 0; (index 
                    < (this.Count - 1)); index = (index + 1))
        {
            ((IStringSerializable)(this[index])).SerializeTo(options, writer);
            writer.Write(' ');
        }
        ((IStringSerializable)(this[(this.Count - 1)])).SerializeTo(options, writer);
    }
    
    /// <summary>
    /// Adds source items to target by reference and skips keys listed in excludedKeys, ignoring
    /// case. An empty source returns before target is checked, so a null target throws only when
    /// there is something to copy. target.Add throws if target already holds one of the keys.
    /// </summary>
    internal static void CopyAttributesExcept(AttributeCollection source, AttributeCollection target, string[] excludedKeys)
    {
        if (CollectionHelpers.IsEmpty(source))
        {
            return;
        }
        if ((target == null))
        {
            throw new System.ArgumentNullException(StringResolver.Resolve(-1069100535));
        }
        if (CollectionHelpers.IsEmpty(excludedKeys))
        {
            foreach (INamedValue item in source)
            {
                target.Add(item);
            }
        }
        else
        {
            foreach (INamedValue item in source)
            {
                if ((CollectionHelpers.ContainsString(excludedKeys, item.GetKey(), System.StringComparison.OrdinalIgnoreCase) 
                            == false))
                {
                    target.Add(item);
                }
            }
        }
    }
    
    /// <summary>
    /// The same reference, including both null, gives true; a single null gives false. Otherwise
    /// the counts must match and every key of first must exist in second under an item that Equals
    /// first's item, with key order ignored. For example, {a, b} and {B, A} pass the key checks,
    /// and the result then rests on each item's Equals.
    /// </summary>
    public static bool AreEqual(AttributeCollection first, AttributeCollection second)
    {
        if ((first == second))
        {
            return true;
        }
        if (((first == null) 
                    || (second == null)))
        {
            return false;
        }
        if ((first.Count != second.Count))
        {
            return false;
        }
        foreach (INamedValue item in first)
        {
            if ((second.Contains(item.GetKey()) == false))
            {
                return false;
            }
            INamedValue other = second[item.GetKey()];
            if ((item.Equals(other) == false))
            {
                return false;
            }
        }
        return true;
    }
    
    /// <summary>
    /// Like AreEqual, but keys in excludedKeys are ignored, so counts are not compared and key
    /// presence is checked in both directions. With no exclusions it delegates to AreEqual.
    /// </summary>
    public static bool AreEqualExcept(AttributeCollection first, AttributeCollection second, string[] excludedKeys)
    {
        if ((first == second))
        {
            return true;
        }
        if (((first == null) 
                    || (second == null)))
        {
            return false;
        }
        if (CollectionHelpers.IsEmpty(excludedKeys))
        {
            return AreEqual(first, second);
        }
        foreach (INamedValue item in first)
        {
            if ((CollectionHelpers.ContainsString(excludedKeys, item.GetKey(), System.StringComparison.OrdinalIgnoreCase) 
                        == false))
            {
                if ((second.Contains(item.GetKey()) == false))
                {
                    return false;
                }
                INamedValue other = second[item.GetKey()];
                if ((item.Equals(other) == false))
                {
                    return false;
                }
            }
        }
        // This pass makes sure second has no non-excluded key that first lacks.
        foreach (INamedValue item in second)
        {
            if ((CollectionHelpers.ContainsString(excludedKeys, item.GetKey(), System.StringComparison.OrdinalIgnoreCase) 
                        == false))
            {
                if ((first.Contains(item.GetKey()) == false))
                {
                    return false;
                }
                INamedValue other = second[item.GetKey()];
                if ((item.Equals(other) == false))
                {
                    return false;
                }
            }
        }
        return true;
    }
    
    /// <summary>
    /// Characters allowed in unquoted keys and values: anything except surrogates, NUL, quotes,
    /// backtick, slash, angle brackets, equals, control and whitespace. Surrogates are tested one
    /// char at a time, so any character outside the Basic Multilingual Plane is rejected.
    /// </summary>
    private static bool IsKeyChar(char value)
    {
        return (((((((((((char.IsSurrogate(value) == false) 
                        && (value != '\0')) 
                        && (value != '\'')) 
                        && (value != '"')) 
                        && (value != '`')) 
                        && (value != '/')) 
                        && (value != '<')) 
                        && (value != '>')) 
                        && (value != '=')) 
                        && (char.IsControl(value) == false)) 
                        && (char.IsWhiteSpace(value) == false));
    }
    
    /// <summary>
    /// Skips leading whitespace from startIndex, then runs a state machine until '/' or '&gt;' ends
    /// the attribute run, recording endIndex as the position just before it. A character not
    /// allowed in the current state throws. Example: for "a=1 b&gt;" from 0, the pairs are (a, 1)
    /// and (b, null), endIndex is 4, and the span covers indexes 0 to 4.
    /// </summary>
    internal static AttributeCollection ParseAttributes(string text, int startIndex, bool typed)
    {
        ParserState state = ParserState.Beginning;
        // keyBuilder gathers the current key and valueBuilder the current unquoted value; both are
        // cleared after each pair is stored.
        System.Text.StringBuilder keyBuilder = StringBuilderPool.AcquireSized(10);
        System.Text.StringBuilder valueBuilder = StringBuilderPool.AcquireSized(10);
        // Raw pairs keep parse order and duplicates; CreateFromPairs decides which one survives.
        System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> pairs = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
        // Stays -1 unless a terminator is met or input runs out inside a comment or quoted value.
        int endIndex = -1;
        // Set when input ended inside an unclosed comment or quoted value; passed on as the
        // collection's flag.
        bool unterminated = false;
        // start, the first non-whitespace index, becomes the start of the recorded span.
        int start = startIndex;
        for (; (start < text.Length); start = (start + 1))
        {
            if ((char.IsWhiteSpace(text[start]) == false))
            {
                break;
            }
        }
        int position = start;
        while ((position < text.Length))
        {
            char current = text[position];
            // Between attributes, whitespace is skipped, '/' or '>' ends parsing, '<' must open a
            // comment, and a key character starts a new key.
            if ((state == ParserState.Beginning))
            {
                if (char.IsWhiteSpace(current))
                {
                    position = (position + 1);
                    continue;
                }
                if (((current == '/') 
                            || (current == '>')))
                {
                    endIndex = (position - 1);
                    break;
                }
                if ((current == '<'))
                {
                    // SkipComment returns the index after the comment, or -1 when the comment
                    // never closes; in that case the rest of the text counts as consumed.
                    position = SkipComment(text, position, false);
                    if ((position >= 0))
                    {
                        continue;
                    }
                    endIndex = (text.Length - 1);
                    unterminated = true;
                    break;
                }
                if (IsKeyChar(current))
                {
                    keyBuilder.Append(current);
                    position = (position + 1);
                    state = ParserState.InsideKey;
                    continue;
                }
                throw new System.InvalidOperationException(string.Format(StringResolver.Resolve(-1069100538), current, position));
            }
            // A key ends at whitespace, at '=', or at a terminator. At a terminator the key is
            // stored with a null value, which is how bare attributes are recorded.
            if ((state == ParserState.InsideKey))
            {
                if (IsKeyChar(current))
                {
                    keyBuilder.Append(current);
                    position = (position + 1);
                    continue;
                }
                if (char.IsWhiteSpace(current))
                {
                    position = (position + 1);
                    state = ParserState.AfterKey;
                    continue;
                }
                if ((current == '='))
                {
                    position = (position + 1);
                    state = ParserState.AfterEqualSign;
                    continue;
                }
                if ((current == '<'))
                {
                    position = SkipComment(text, position, false);
                    if ((position >= 0))
                    {
                        continue;
                    }
                    // A comment that never closes still keeps the key read so far, with a null
                    // value.
                    pairs.Add(new System.Collections.Generic.KeyValuePair<string, string>(keyBuilder.ToString(), null));
                    StringBuilderHelper.Clear(keyBuilder);
                    endIndex = (text.Length - 1);
                    unterminated = true;
                    break;
                }
                if (((current == '/') 
                            || (current == '>')))
                {
                    pairs.Add(new System.Collections.Generic.KeyValuePair<string, string>(keyBuilder.ToString(), null));
                    StringBuilderHelper.Clear(keyBuilder);
                    endIndex = (position - 1);
                    break;
                }
                throw new System.InvalidOperationException(string.Format(StringResolver.Resolve(-1069099573), current, position, keyBuilder, state));
            }
            // After whitespace that follows a key, '=' still attaches a value. Another key
            // character means the previous key was bare, so it is stored with null and the new key
            // begins.
            if ((state == ParserState.AfterKey))
            {
                if ((current == '='))
                {
                    position = (position + 1);
                    state = ParserState.AfterEqualSign;
                    continue;
                }
                if (char.IsWhiteSpace(current))
                {
                    position = (position + 1);
                    continue;
                }
                if (IsKeyChar(current))
                {
                    string key = keyBuilder.ToString();
                    StringBuilderHelper.Clear(keyBuilder);
                    pairs.Add(new System.Collections.Generic.KeyValuePair<string, string>(key, null));
                    keyBuilder.Append(current);
                    position = (position + 1);
                    state = ParserState.InsideKey;
                    continue;
                }
                if ((current == '<'))
                {
                    position = SkipComment(text, position, false);
                    if ((position >= 0))
                    {
                        continue;
                    }
                    endIndex = (text.Length - 1);
                    unterminated = true;
                    break;
                }
                if (((current == '/') 
                            || (current == '>')))
                {
                    endIndex = (position - 1);
                    break;
                }
                throw new System.InvalidOperationException(string.Format(StringResolver.Resolve(-1069099631), current, position, keyBuilder, state));
            }
            // Waiting for a value: a second '=' throws, a quote starts a quoted value read by
            // ReadQuotedValue, and a key character starts an unquoted value.
            if ((state == ParserState.AfterEqualSign))
            {
                if (char.IsWhiteSpace(current))
                {
                    position = (position + 1);
                    continue;
                }
                if ((current == '='))
                {
                    throw new System.InvalidOperationException(string.Format(StringResolver.Resolve(-1069099652), position));
                }
                if ((current == '<'))
                {
                    position = SkipComment(text, position, false);
                    if ((position >= 0))
                    {
                        continue;
                    }
                    endIndex = (text.Length - 1);
                    unterminated = true;
                    break;
                }
                if (((current == '/') 
                            || (current == '>')))
                {
                    endIndex = (position - 1);
                    break;
                }
                if (((current == '\'') 
                            || (current == '"')))
                {
                    // The quote character is cast to QuoteType and back, so the enum values must
                    // equal the quote characters for ReadQuotedValue's opening check to pass.
                    int next = ReadQuotedValue(text, ((GalnoRas.Editor.HtmlCss.Serialization.QuoteType)(current)), position, keyBuilder, pairs);
                    // -1 means the closing quote never came. text.Length means the value closed on
                    // the last character, so the text ended cleanly without a terminator.
                    if ((next == -1))
                    {
                        endIndex = (text.Length - 1);
                        unterminated = true;
                        break;
                    }
                    if ((next == text.Length))
                    {
                        endIndex = (text.Length - 1);
                        break;
                    }
                    // After a quoted value, parsing resumes between attributes at the character
                    // after the closing quote.
                    state = ParserState.Beginning;
                    position = next;
                    continue;
                }
                if (IsKeyChar(current))
                {
                    valueBuilder.Append(current);
                    position = (position + 1);
                    state = ParserState.InsideValue;
                    continue;
                }
                throw new System.InvalidOperationException(string.Format(StringResolver.Resolve(-1069099802), current, position, keyBuilder, state));
            }
            // An unquoted value ends at whitespace, at a terminator, or at an unclosed comment,
            // and each of these stores the pair. A single quote inside it is skipped rather than
            // kept; a double quote, backtick or '=' throws.
            if ((state == ParserState.InsideValue))
            {
                if (char.IsWhiteSpace(current))
                {
                    pairs.Add(new System.Collections.Generic.KeyValuePair<string, string>(keyBuilder.ToString(), valueBuilder.ToString()));
                    StringBuilderHelper.Clear(keyBuilder);
                    StringBuilderHelper.Clear(valueBuilder);
                    position = (position + 1);
                    state = ParserState.Beginning;
                    continue;
                }
                if ((current == '<'))
                {
                    position = SkipComment(text, position, false);
                    if ((position >= 0))
                    {
                        continue;
                    }
                    pairs.Add(new System.Collections.Generic.KeyValuePair<string, string>(keyBuilder.ToString(), valueBuilder.ToString()));
                    StringBuilderHelper.Clear(keyBuilder);
                    StringBuilderHelper.Clear(valueBuilder);
                    endIndex = (text.Length - 1);
                    unterminated = true;
                    break;
                }
                if (((current == '/') 
                            || (current == '>')))
                {
                    pairs.Add(new System.Collections.Generic.KeyValuePair<string, string>(keyBuilder.ToString(), valueBuilder.ToString()));
                    StringBuilderHelper.Clear(keyBuilder);
                    StringBuilderHelper.Clear(valueBuilder);
                    endIndex = (position - 1);
                    break;
                }
                if (IsKeyChar(current))
                {
                    valueBuilder.Append(current);
                    position = (position + 1);
                    continue;
                }
                if ((current == '\''))
                {
                    position = (position + 1);
                    continue;
                }
                // The error message quotes up to 40 characters starting 20 before the failing
                // position, clamped to the text; at position 5 the excerpt starts at 0.
                int contextStart = (((position - 20) < 0) ? 0 : (position - 20));
                throw new System.InvalidOperationException(string.Format(StringResolver.Resolve(-1069099923), current, position, valueBuilder, keyBuilder, state, text.Substring(contextStart, Math.Min(40, (text.Length - contextStart)))));
            }
            // Reached only if the state holds a value that none of the branches above handles.
            throw new System.InvalidOperationException((StringResolver.Resolve(-1069099110) + state.ToString()) + StringResolver.Resolve(-1069099087));
        }
        // Input that ends mid-key, mid-value or between attributes without '/' or '>' leaves
        // endIndex at -1 and throws here.
        if ((endIndex == -1))
        {
            throw new System.InvalidOperationException(StringResolver.Resolve(-1069099184));
        }
        StringBuilderPool.Release(keyBuilder);
        StringBuilderPool.Release(valueBuilder);
        // May return null when no pairs were read, for example for text that starts with '>'.
        return CreateFromPairs(pairs, text, start, endIndex, unterminated, typed);
    }
    
    /// <summary>
    /// Requires text[position] to be '&lt;'. When the text at position starts with the resolved
    /// opening marker, it returns the index three past the start of the closing marker, searched
    /// from position + 4, or -1 if there is none. Otherwise it throws, unless allowPlain is set;
    /// then it returns position unchanged so the caller can treat '&lt;' as ordinary text.
    /// </summary>
    private static int SkipComment(string text, int position, bool allowPlain)
    {
        if ((text[position] != '<'))
        {
            throw new System.InvalidOperationException(string.Format(StringResolver.Resolve(-1069099207), position, text[position]));
        }
        if ((text.IndexOf(StringResolver.Resolve(-1069124621), position, System.StringComparison.OrdinalIgnoreCase) 
                    == position))
        {
            int end = text.IndexOf(StringResolver.Resolve(-1069124728), (position + 4), System.StringComparison.OrdinalIgnoreCase);
            int result;
            if ((end < 0))
            {
                result = -1;
            }
            else
            {
                result = (end + 3);
            }
            return result;
        }
        if ((allowPlain == false))
        {
            throw new System.InvalidOperationException(string.Format(StringResolver.Resolve(-1069099431), position));
        }
        return position;
    }
    
    /// <summary>
    /// Copies characters from after the opening quote up to the matching quote, skipping comments
    /// and keeping a '&lt;' that opens none. Returns the index after the closing quote, or -1 when
    /// the quote or an inner comment never closes; the pair is stored in every case with what was
    /// read. For "x=\"ab\"" with the quote at 2, the value is "ab" and 6 is returned.
    /// </summary>
    private static int ReadQuotedValue(string text, GalnoRas.Editor.HtmlCss.Serialization.QuoteType quote, int position, System.Text.StringBuilder keyBuilder, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> pairs)
    {
        if ((text[position] != ((char)(quote))))
        {
            throw new System.InvalidOperationException(StringResolver.Resolve(-1069099492));
        }
        int endIndex = -1;
        System.Text.StringBuilder valueBuilder = StringBuilderPool.Acquire();
        int index = (position + 1);
        while ((index < text.Length))
        {
            char current = text[index];
            if ((current == ((char)(quote))))
            {
                endIndex = (index + 1);
                break;
            }
            if ((current == '<'))
            {
                int skipped = SkipComment(text, index, true);
                if ((skipped == -1))
                {
                    break;
                }
                if ((skipped == index))
                {
                    valueBuilder.Append(current);
                    index = (index + 1);
                    continue;
                }
                index = skipped;
                continue;
            }
            valueBuilder.Append(current);
            index = (index + 1);
        }
        // Clearing the key builder here means the caller returns to Beginning with no pending key.
        pairs.Add(new System.Collections.Generic.KeyValuePair<string, string>(keyBuilder.ToString(), StringBuilderPool.Release(valueBuilder)));
        StringBuilderHelper.Clear(keyBuilder);
        return endIndex;
    }
    
    /// <summary>
    /// Returns null when there are no pairs; otherwise builds a collection whose span runs from
    /// start to end of text. In untyped mode every pair becomes a CssDeclaration3 through
    /// ReplaceAttribute, so a repeated key keeps its first position and takes its last value.
    /// </summary>
    private static AttributeCollection CreateFromPairs(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> pairs, string text, int start, int end, bool flag, bool typed)
    {
        if (CollectionHelpers.IsEmpty<System.Collections.Generic.KeyValuePair<string, string>>(pairs))
        {
            return null;
        }
        AttributeCollection result = new AttributeCollection(TextSpan.Create(text, start, end), flag);
        if ((typed == false))
        {
            for (int index = 0; (index < pairs.Count); index = (index + 1))
            {
                System.Collections.Generic.KeyValuePair<string, string> pair = pairs[index];
                CssDeclaration3 declaration = new CssDeclaration3(pair.Key, pair.Value);
                result.ReplaceAttribute(declaration);
            }
        }
        else
        {
            // Typed mode tests each key against several reserved names, ignoring case, and builds
            // the matching value type. Blank values, and values the matching parser rejects, are
            // dropped rather than stored.
            for (int index = 0; (index < pairs.Count); index = (index + 1))
            {
                System.Collections.Generic.KeyValuePair<string, string> pair = pairs[index];
                // The reserved key goes through SetAttributeValue, so a later duplicate updates
                // the earlier entry.
                if (pair.Key.Equals(StringResolver.Resolve(-1069087564), System.StringComparison.OrdinalIgnoreCase))
                {
                    if ((StringHelpers.IsBlank(pair.Value) == false))
                    {
                        result.SetAttributeValue(pair.Value);
                    }
                }
                else
                {
                    if (pair.Key.Equals(StringResolver.Resolve(-1069097494), System.StringComparison.OrdinalIgnoreCase))
                    {
                        if ((StringHelpers.IsBlank(pair.Value) == false))
                        {
                            // This value goes to the shared AttributeSet rather than through
                            // ReplaceAttribute.
                            result.GetClassList().SetValue(pair.Value);
                        }
                    }
                    else
                    {
                        if (pair.Key.Equals(StringResolver.Resolve(-1069074058), System.StringComparison.OrdinalIgnoreCase))
                        {
                            QuoteStyle? quoteStyle = QuoteStyle.TryParse(pair.Value);
                            if (quoteStyle.HasValue)
                            {
                                result.ReplaceAttribute(quoteStyle.Value);
                            }
                        }
                        else
                        {
                            if (pair.Key.Equals(StringResolver.Resolve(-1069087677), System.StringComparison.OrdinalIgnoreCase))
                            {
                                if ((StringHelpers.IsBlank(pair.Value) == false))
                                {
                                    // The value is parsed as a document with no log sink and
                                    // wrapped in a DeclarationBlock.
                                    DeclarationBlock block = new DeclarationBlock(HtmlCssDocumentLoader.ParseDocument(pair.Value, ((ILogSink)(null))));
                                    result.ReplaceAttribute(block);
                                }
                            }
                            else
                            {
                                if (pair.Key.Equals(StringResolver.Resolve(-1069074055), System.StringComparison.OrdinalIgnoreCase))
                                {
                                    Language? language = Language.Parse(pair.Value);
                                    if (language.HasValue)
                                    {
                                        result.ReplaceAttribute(language.Value);
                                    }
                                }
                                else
                                {
                                    if (pair.Key.Equals(StringResolver.Resolve(-1069100045), System.StringComparison.OrdinalIgnoreCase))
                                    {
                                        AttributeValueKind? valueKind = AttributeValueKind.ParseOrNull(pair.Value);
                                        if (valueKind.HasValue)
                                        {
                                            result.ReplaceAttribute(valueKind.Value);
                                        }
                                    }
                                    else
                                    {
                                        // A bare key, or a key whose value repeats it ignoring
                                        // case, becomes a ListStyleName. So "x" and "x=X" give the
                                        // same kind of item, while "x=y" becomes a
                                        // CssDeclaration3.
                                        if (((pair.Value == null) 
                                                    || pair.Key.Equals(pair.Value, System.StringComparison.OrdinalIgnoreCase)))
                                        {
                                            ListStyleName name = new ListStyleName(pair.Key, true);
                                            result.ReplaceAttribute(name);
                                        }
                                        else
                                        {
                                            CssDeclaration3 declaration = new CssDeclaration3(pair.Key, pair.Value);
                                            result.ReplaceAttribute(declaration);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return result;
    }
    
    /// <summary>
    /// Beginning is between attributes, InsideKey and InsideValue are within unquoted text,
    /// AfterKey is whitespace after a key, and AfterEqualSign waits for a value.
    /// </summary>
    private enum ParserState : byte
    {
        Beginning = 0,
        
        InsideKey = 1,
        
        AfterKey = 2,
        
        AfterEqualSign = 3,
        
        InsideValue = 4,
    }
}

/// <summary>
/// Reads query strings into a NameValueCollection whose names ignore case.
/// </summary>
internal static class QueryStringHelper
{

    /// <summary>
    /// Returns null for blank input. Drops everything up to and including the first '?', then
    /// splits on '&amp;'; the first '=' in a segment separates the name from the value, and later
    /// ones stay in the value. A segment without '=' is stored under a null name. Example:
    /// "?a=1&amp;b=x=y&amp;c" gives a = "1", b = "x=y" and null = "c".
    /// </summary>
    private static System.Collections.Specialized.NameValueCollection ParseQuery(string query)
    {
        if (StringHelpers.IsBlank(query))
        {
            return null;
        }
        int index;
        int separatorIndex;
        int pairStart;
        System.Collections.Specialized.NameValueCollection result;
        int length;
        string value;
        int questionMark = query.IndexOf('?');
        if ((questionMark > -1))
        {
            query = query.Substring((questionMark + 1));
        }
        result = new System.Collections.Specialized.NameValueCollection(System.StringComparer.OrdinalIgnoreCase);
        length = query.Length;
        // The inner loop leaves index on the '&' that ends the segment, or at length; the outer
        // increment then steps past that '&'.
        for (index = 0; (index < length); index = (index + 1))
        {
            pairStart = index;
            separatorIndex = -1;
            for (; (index < length); index = (index + 1))
            {
                char current = query[index];
                if ((current == '='))
                {
                    if ((separatorIndex < 0))
                    {
                        separatorIndex = index;
                    }
                }
                else
                {
                    if ((current == '&'))
                    {
                        break;
                    }
                }
            }
            string name = null;
            value = null;
            if ((separatorIndex >= 0))
            {
                name = query.Substring(pairStart, (separatorIndex - pairStart));
                value = query.Substring((separatorIndex + 1), ((index - separatorIndex) 
                                - 1));
            }
            else
            {
                value = query.Substring(pairStart, (index - pairStart));
            }
            result.Add(UrlDecode(name), UrlDecode(value));
            // A '&' as the last character opens one more empty segment that the loop never
            // reaches, so it is added here as a null name with an empty value.
            if (((index == (length - 1)) 
                        && (query[index] == '&')))
            {
                result.Add(null, string.Empty);
            }
        }
        return result;
    }
    
    /// <summary>
    /// Returns the first value stored under name, ignoring case, or null when name is empty, query
    /// is blank or the name is absent; GetValues returns null for a missing name.
    /// </summary>
    internal static string GetQueryValue(string query, string name)
    {
        if ((string.IsNullOrEmpty(name) || StringHelpers.IsBlank(query)))
        {
            return null;
        }
        string[] values = ParseQuery(query).GetValues(name);
        if (((values == null) 
                    || (values.Length == 0)))
        {
            return null;
        }
        return values[0];
    }
    
    /// <summary>
    /// Parses the query once, then tries names in the given order and returns the first value of
    /// the first name present.
    /// </summary>
    internal static string GetFirstQueryValue(string query, string[] names)
    {
        if ((CollectionHelpers.IsEmpty(names) || StringHelpers.IsBlank(query)))
        {
            return null;
        }
        System.Collections.Specialized.NameValueCollection parameters = ParseQuery(query);
        foreach (string name in names)
        {
            string[] values = parameters.GetValues(name);
            if (((values != null) 
                        && (values.Length != 0)))
            {
                return values[0];
            }
        }
        return null;
    }
    
    /// <summary>
    /// '+' becomes a space before percent-decoding, as in form encoding, so "a+b%21" gives "a b!".
    /// Null and empty input are returned unchanged.
    /// </summary>
    internal static string UrlDecode(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }
        value = value.Replace('+', ' ');
        return System.Uri.UnescapeDataString(value);
    }
}

/// <summary>
/// Create builds one from a presentation and an editable document. ProcessDocument or
/// ProcessForSave then prepares a slide, records it in currentSlide, and applies a wrapper for each
/// element found under the shape.
/// </summary>
internal sealed class PresentationLoader : ShapeBase2
{
    
    private readonly GalnoRas.Editor.EditableDocument document;

    private readonly Aspose.Slides.IPresentation presentation;

    /// <summary>
    /// Chosen once in the constructor by SelectStylesheet; null when the document has no
    /// stylesheets.
    /// </summary>
    private readonly CssStylesheet stylesheet;
    
    /// <summary>
    /// Null until ProcessDocument or ProcessForSave sets it to the slide they prepared.
    /// </summary>
    private Aspose.Slides.ISlide currentSlide;
    
    /// <summary>
    /// The stylesheet is picked from the document's HTML stylesheets at construction, so
    /// stylesheets added later are not seen.
    /// </summary>
    private PresentationLoader(Aspose.Slides.IPresentation presentation, GalnoRas.Editor.EditableDocument document) : 
            base(document)
    {
        this.presentation = presentation;
        this.document = document;
        this.stylesheet = SelectStylesheet(this.document.GetHtmlDocument().GetStylesheets());
    }
    
    /// <summary>
    /// Reads the shape's text as an integer layout code; text that is not an integer becomes -1,
    /// which is cast to SlideLayoutType as is. ReplaceFirstSlide and PrepareTargetSlide fall back
    /// to Blank when no layout of that type is found.
    /// </summary>
    internal Aspose.Slides.SlideLayoutType GetLayoutType()
    {
        int layout;
        if ((int.TryParse(TextValue.Empty.GetValueFrom(this.GetShape()), out layout) == false))
        {
            layout = -1;
        }
        return ((Aspose.Slides.SlideLayoutType)(layout));
    }
    
    internal override Aspose.Slides.IPresentation Presentation
    {
        get
        {
            return this.presentation;
        }
    }
    
    /// <summary>
    /// Rebuilt on every read: each access calls LoadImages, which adds every raster image to the
    /// presentation's image collection again.
    /// </summary>
    internal override System.Collections.Generic.Dictionary<string, Aspose.Slides.IPPImage> ImageMap
    {
        get
        {
            return LoadImages(this.document.Images, this.Presentation);
        }
    }
    
    internal override CssStylesheet Stylesheet
    {
        get
        {
            return this.stylesheet;
        }
    }
    
    internal Aspose.Slides.ISlide GetCurrentSlide()
    {
        return this.currentSlide;
    }
    
    /// <summary>
    /// Throws for a null presentation; document is not checked here, and the constructor
    /// dereferences it.
    /// </summary>
    internal static PresentationLoader Create(Aspose.Slides.Presentation presentation, GalnoRas.Editor.EditableDocument document)
    {
        if ((presentation == null))
        {
            throw new System.ArgumentNullException(StringResolver.Resolve(-1069182078), StringResolver.Resolve(-1069182049));
        }
        return new PresentationLoader(presentation, document);
    }
    
    /// <summary>
    /// Loads only raster resources. Each one is decoded with System.Drawing and added to the
    /// presentation, keyed by file name with extension. When two resources share a name the first
    /// wins, though the later one is still decoded.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, Aspose.Slides.IPPImage> LoadImages(System.Collections.Generic.IEnumerable<GalnoRas.Editor.HtmlCss.Resources.Images.IImageResource> images, Aspose.Slides.IPresentation presentation)
    {
        System.Collections.Generic.Dictionary<string, Aspose.Slides.IPPImage> result = new System.Collections.Generic.Dictionary<string, Aspose.Slides.IPPImage>();
        foreach (GalnoRas.Editor.HtmlCss.Resources.Images.IImageResource image in images)
        {
            GalnoRas.Editor.HtmlCss.Resources.Images.Raster.RasterImageResourceBase rasterImage = (image 
                        as GalnoRas.Editor.HtmlCss.Resources.Images.Raster.RasterImageResourceBase);
            if ((rasterImage != null))
            {
                using (System.Drawing.Image picture = System.Drawing.Image.FromStream(rasterImage.ByteContent))
                {
                    if ((result.ContainsKey(rasterImage.FilenameWithExtension) == false))
                    {
                        result.Add(rasterImage.FilenameWithExtension, presentation.Images.AddImage(picture));
                    }
                }
            }
        }
        return result;
    }
    
    /// <summary>
    /// Removes the first slide and inserts a fresh one at index 0, using the requested layout from
    /// the first master, or Blank if that layout is absent. The new slide's shapes are cleared so
    /// none carried over from the layout remain. Requires at least one slide and one master.
    /// </summary>
    private static Aspose.Slides.ISlide ReplaceFirstSlide(Aspose.Slides.IPresentation presentation, Aspose.Slides.SlideLayoutType layoutType)
    {
        if ((presentation == null))
        {
            throw new System.ArgumentNullException(StringResolver.Resolve(-1069182124), StringResolver.Resolve(-1069182049));
        }
        presentation.Slides.Remove(presentation.Slides[0]);
        Aspose.Slides.IMasterLayoutSlideCollection layouts = presentation.Masters[0].LayoutSlides;
        Aspose.Slides.ILayoutSlide layout = layouts.GetByType(layoutType);
        if ((layout == null))
        {
            layout = layouts.GetByType(Aspose.Slides.SlideLayoutType.Blank);
        }
        presentation.Slides.InsertEmptySlide(0, layout);
        presentation.Slides[0].Shapes.Clear();
        return presentation.Slides[0];
    }
    
    /// <summary>
    /// SlideNumber 0 replaces the first slide. Otherwise positive numbers are 1-based and negative
    /// ones count from the end, and the chosen slide's shapes are cleared before it is returned.
    /// </summary>
    private static Aspose.Slides.ISlide PrepareTargetSlide(Aspose.Slides.IPresentation presentation, Aspose.Slides.SlideLayoutType layoutType, GalnoRas.Editor.Options.PresentationSaveOptions options)
    {
        if ((presentation == null))
        {
            throw new System.ArgumentNullException(StringResolver.Resolve(-1069182111), StringResolver.Resolve(-1069182049));
        }
        Aspose.Slides.IMasterLayoutSlideCollection layouts;
        Aspose.Slides.ILayoutSlide layout;
        int index;
        if ((options.SlideNumber == 0))
        {
            return ReplaceFirstSlide(presentation, layoutType);
        }
        // When inserting with 5 slides, SlideNumber -1 gives index 5 (after the last), -2 gives 4,
        // and 3 gives 2; the index is clamped to 0 through Count.
        if (options.InsertAsNewSlide)
        {
            layouts = presentation.Masters[0].LayoutSlides;
            layout = layouts.GetByType(layoutType);
            if ((layout == null))
            {
                layout = layouts.GetByType(Aspose.Slides.SlideLayoutType.Blank);
            }
            if ((options.SlideNumber > 0))
            {
                index = (options.SlideNumber - 1);
            }
            else
            {
                index = ((presentation.Slides.Count + options.SlideNumber) + 1);
            }
            if ((index < 0))
            {
                index = 0;
            }
            if ((index > presentation.Slides.Count))
            {
                index = presentation.Slides.Count;
            }
            // AddEmptySlide appends, and Count was read before the add, so index Count already
            // matches the new slide and no reorder runs.
            Aspose.Slides.ISlide newSlide = presentation.Slides.AddEmptySlide(layout);
            if ((index != (newSlide.SlideNumber - 1)))
            {
                presentation.Slides.Reorder(index, newSlide);
            }
        }
        else
        {
            // When overwriting with 5 slides, SlideNumber -1 gives index 4 (the last slide) and 2
            // gives 1; values out of range are clamped to the existing slides.
            if ((options.SlideNumber > 0))
            {
                index = (options.SlideNumber - 1);
            }
            else
            {
                index = (presentation.Slides.Count + options.SlideNumber);
            }
            if ((index >= presentation.Slides.Count))
            {
                index = (presentation.Slides.Count - 1);
            }
            if ((index < 0))
            {
                index = 0;
            }
        }
        // In the insert branch, index now points at the new slide after any reorder.
        presentation.Slides[index].Shapes.Clear();
        return presentation.Slides[index];
    }
    
    /// <summary>
    /// Orientation comes from the shape's placeholder text and is set before the stylesheet check,
    /// so it applies even without a stylesheet. With a stylesheet, a block for a fixed id selector
    /// must exist and carry length width and height, or InvalidOperationException is thrown. The
    /// size is then set without scaling existing content.
    /// </summary>
    private static void ApplySlideSize(Aspose.Slides.IPresentation presentation, ShapeBase2 loader)
    {
        if ((presentation == null))
        {
            throw new System.ArgumentNullException(StringResolver.Resolve(-1069182082), StringResolver.Resolve(-1069182049));
        }
        CssStylesheet stylesheet = loader.Stylesheet;
        string orientation = TextValue.Placeholder.GetValueFrom(loader.GetShape());
        SelectorGroup selector = SelectorGroup.FromSimple(new IdSelector(StringResolver.Resolve(-1069182765)));
        presentation.SlideSize.Orientation = SlideOrientationConverter.Parse(orientation);
        if ((stylesheet == null))
        {
            return;
        }
        StyleBlock block = stylesheet.GetDeclaration(selector, false);
        if ((block == null))
        {
            throw new System.InvalidOperationException(StringResolver.Resolve(-1069182197));
        }
        DeclarationCollection declarations = block.GetContents();
        CssWidth width = declarations.GetDeclaration<CssWidth>();
        Height height = declarations.GetDeclaration<Height>();
        if (((width.IsLength() == false) 
                    || (height.IsLength() == false)))
        {
            throw new System.InvalidOperationException(StringResolver.Resolve(-1069182240));
        }
        Aspose.Slides.ISlideSize slideSize = presentation.SlideSize;
        GalnoRas.Editor.HtmlCss.Css.DataTypes.Length length = width.GetLength();
        float slideWidth = length.FloatValue;
        length = height.GetLength();
        slideSize.SetSize(slideWidth, length.FloatValue, Aspose.Slides.SlideSizeScaleType.DoNotScale);
    }
    
    /// <summary>
    /// Sizes the presentation, then replaces the first slide with one in the shape's layout, so
    /// currentSlide is assigned before any wrapper is applied. The loop walks from the shape's
    /// first element child down through each element's first child while that child is an Element3.
    /// Elements with either of two marker classes are applied as ResourceAdapter, and all others as
    /// StyleRuleWrapper.
    /// </summary>
    internal void ProcessDocument()
    {
        ApplySlideSize(this.Presentation, this);
        this.currentSlide = ReplaceFirstSlide(this.Presentation, this.GetLayoutType());
        Element3 element = (this.GetShape().FirstElementChild() as Element3);
        for (; (element != null); element = (element.FirstChild() as Element3))
        {
            if (element.GetAttributes().GetClassList().Contains(StringResolver.Resolve(-1069179714)))
            {
                Apply(new ResourceAdapter(this, element));
            }
            else
            {
                if (element.GetAttributes().GetClassList().Contains(StringResolver.Resolve(-1069179837)))
                {
                    Apply(new ResourceAdapter(this, element));
                }
                else
                {
                    Apply(new StyleRuleWrapper(this, element));
                }
            }
        }
    }
    
    /// <summary>
    /// Unlike ProcessDocument, this leaves the slide size alone, lets options pick or insert the
    /// target slide, and skips elements with either marker class entirely.
    /// </summary>
    internal void ProcessForSave(GalnoRas.Editor.Options.PresentationSaveOptions options)
    {
        this.currentSlide = PrepareTargetSlide(this.Presentation, this.GetLayoutType(), options);
        Element3 element = (this.GetShape().FirstElementChild() as Element3);
        for (; (element != null); element = (element.FirstChild() as Element3))
        {
            if (element.GetAttributes().GetClassList().Contains(StringResolver.Resolve(-1069179714)))
            {
                continue;
            }
            if (element.GetAttributes().GetClassList().Contains(StringResolver.Resolve(-1069179837)))
            {
                continue;
            }
            Apply(new StyleRuleWrapper(this, element));
        }
    }
    
    private static void Apply(IResource resource)
    {
        resource.Apply();
    }
    
    /// <summary>
    /// Prefers the stylesheet stored under a fixed name. Otherwise no stylesheets gives null and a
    /// single one is returned as is. With several, the first with a block for the id selector that
    /// ApplySlideSize reads is chosen, with the first stylesheet as the fallback.
    /// </summary>
    private static CssStylesheet SelectStylesheet(CssTextCollection stylesheets)
    {
        if (stylesheets.Contains(StringResolver.Resolve(-1069080348)))
        {
            return stylesheets[StringResolver.Resolve(-1069080348)];
        }
        if ((stylesheets.Count <= 1))
        {
            if ((stylesheets.Count == 0))
            {
                return null;
            }
            return stylesheets[0];
        }
        IdSelector selector = new IdSelector(StringResolver.Resolve(-1069182765));
        for (int index = 0; (index < stylesheets.Count); index = (index + 1))
        {
            CssStylesheet candidate = stylesheets[index];
            if (candidate.HasBlock(selector.ToString()))
            {
                return candidate;
            }
        }
        if ((stylesheets.Count == 0))
        {
            return null;
        }
        return stylesheets[0];
    }
}
