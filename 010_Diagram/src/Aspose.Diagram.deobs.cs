/// <summary>
/// Holds several small internal helpers. A record reads fixed-offset fields from a byte buffer, and
/// a color range tests RGB values against per-channel limits. A formula parser turns text into a
/// precedence tree of ByteWriter tokens, taking its operand and operator records from an
/// OperandDecoder. Two adapters move elliptical-arc and spline-knot rows between objects and XML. A
/// font base class scales metrics to a 1000-unit em and builds a display name, and static helpers
/// handle stream alignment, copying and tick conversion. A visitor unions the transformed,
/// stroke-inflated rectangles of a geometry segment.
/// </summary>
internal class ChunkRecord2 : BoundsBase {
    private short kind;
    private short flags;
    /// <summary>
    /// Start position of this record inside data, kept only for the Offset accessor; ReadFields
    /// gets the position as an argument instead.
    /// </summary>
    private int offset;
    private byte[] data;
    /// <summary>
    /// Keeps a reference to the caller's buffer, not a copy, and decodes the header at once.
    /// Because ReadFields is virtual, an override runs here before any derived constructor body has
    /// run.
    /// </summary>
    public ChunkRecord2(byte[] buffer, int position) {
        offset = position;
        data = buffer;
        ReadFields(buffer, position);
    }
    public short Kind() {
        return kind;
    }
    public void Kind(short value) {
        kind = value;
    }
    public short Flags() {
        return flags;
    }
    public void Flags(short value) {
        flags = value;
    }
    public override int GetPriority() {
        return 12;
    }
    /// <summary>
    /// Records of this type always report themselves as not visible and not enabled, whatever their
    /// bounds.
    /// </summary>
    public override bool IsVisible() {
        return false;
    }
    public override bool IsEnabled() {
        return false;
    }
    public int Offset() {
        return offset;
    }
    public byte[] Data() {
        return data;
    }
    [ConditionalWrite(true)]
    protected virtual void ReadFields(byte[] buffer, int position) {
        SetWidth(BinaryConverter.ReadUInt16(buffer, position));
        SetLeft(BinaryConverter.ReadUInt16(buffer, position + 2));
        Kind(buffer[position + 4]);
        Flags(buffer[position + 5]);
        SetHeight(BinaryConverter.ReadUInt16(buffer, position + 6));
        SetTop(BinaryConverter.ReadInt32(buffer, position + 8));
    }
}
internal sealed class ColorRange {
    private readonly ArgbColor minimum;
    private readonly ArgbColor maximum;
    /// <summary>
    /// Builds a box of plus or minus tolerance on each of red, green and blue, clamped to 0..255.
    /// For example, red 250 with tolerance 10 gives 240..255. A negative tolerance makes each
    /// minimum exceed its maximum, so Contains matches nothing.
    /// </summary>
    public ColorRange(ArgbColor color, int tolerance) {
        // Both null and empty colors are rejected, and both cases raise ArgumentNullException.
        if (color == null || color.IsEmpty()) {
            throw new System.ArgumentNullException(StringTable.GetString2(-231305674));
        }
        minimum = new ArgbColor(System.Math.Max(color.Red2() - tolerance, 0), System.Math.Max(color.Green2() - tolerance, 0), System.Math.Max(color.Blue2() - tolerance, 0));
        maximum = new ArgbColor(System.Math.Min(color.Red2() + tolerance, 255), System.Math.Min(color.Green2() + tolerance, 255), System.Math.Min(color.Blue2() + tolerance, 255));
    }
    /// <summary>
    /// The limits are used as given. Contains can only match when lower is no greater than upper on
    /// every channel.
    /// </summary>
    public ColorRange(ArgbColor lower, ArgbColor upper) {
        if (lower == null || lower.IsEmpty()) {
            throw new System.ArgumentNullException(StringTable.GetString2(-231305719));
        }
        if (upper == null || upper.IsEmpty()) {
            throw new System.ArgumentNullException(StringTable.GetString2(-231305700));
        }
        minimum = lower;
        maximum = upper;
    }
    public ArgbColor Minimum() {
        return minimum;
    }
    public ArgbColor Maximum() {
        return maximum;
    }
    /// <summary>
    /// Bounds are inclusive at both ends, and only red, green and blue are compared. The last test
    /// is written as not-greater-than, which equals at-most. color must not be null.
    /// </summary>
    public bool Contains(ArgbColor color) {
        return color.Red2() >= Minimum().Red2() && color.Red2() <= Maximum().Red2() && color.Green2() >= Minimum().Green2() && color.Green2() <= Maximum().Green2() && color.Blue2() >= Minimum().Blue2() && !(color.Blue2() > Maximum().Blue2());
    }
    public override int GetHashCode() {
        return minimum.GetHashCode() * 397 ^ maximum.GetHashCode();
    }
}
/// <summary>
/// Scans a formula once, character by character. Operand text builds up in a buffer, while
/// operators and function calls become tokens in a flat list. The list is then folded into a tree
/// by operator precedence. Every record comes from the decoder, and every syntax error throws with
/// ErrorText.
/// </summary>
internal sealed class FormulaParser {
    private OperandDecoder decoder;
    internal FormulaParser(OperandDecoder decoder) {
        this.decoder = decoder;
    }
    internal static string ErrorText = StringTable.GetString2(-231446991);
    /// <summary>
    /// Returns null when nothing produced a token, for example for an input of only spaces, line
    /// breaks and leading plus signs. One token is returned as is. Otherwise the result is the root
    /// of the precedence tree. Spaces and line breaks are dropped everywhere outside quotes, so A B
    /// reads as the single operand AB.
    /// </summary>
    internal ByteWriter Parse(string formula) {
        TokenList tokens = new TokenList();
        int index = 0;
        char[] chars = formula.ToCharArray();
        System.Text.StringBuilder buffer = new System.Text.StringBuilder();
        ByteWriter function;
        ByteWriter[] nodes;
        int k;
        // Any character not handled by a case is part of the current operand and is appended at
        // the bottom of the loop.
        for (; index < chars.Length; index++) {
            char current = chars[index];
            switch (current) {
            case '\n':
                continue;
            case '\r':
                continue;
            case ' ':
                continue;
            case '"':
                // The quoted text goes into the operand buffer and index is left on the closing
                // quote, so the loop's own increment steps past it.
                index = ReadQuotedString(chars, buffer, index);
                continue;
            case '\'':
                index = ReadQuotedName(chars, buffer, index);
                continue;
            case '(':
                // For the one name matched by IsRawFunctionName, the parenthesised text is copied
                // into the operand as plain text instead of being parsed as arguments.
                if (IsRawFunctionName(buffer)) {
                    index = ReadParenthesized(chars, buffer, index);
                    continue;
                }
                // Any other opening parenthesis starts a call named by the pending buffer text, or
                // a bare group when the buffer is empty. ParseFunction returns the index of the
                // closing parenthesis.
                function = new ByteWriter();
                index = ParseFunction(function, buffer, chars, index);
                AdjustFunctionArguments(function);
                tokens.Add(function);
                continue;
            case '&':
                AddOperator(tokens, buffer, chars[index]);
                continue;
            case '*':
                AddOperator(tokens, buffer, chars[index]);
                continue;
            case '/':
                AddOperator(tokens, buffer, chars[index]);
                continue;
            case '+':
                // A plus with nothing before it is ignored. So is a plus inside an exponent, and
                // it is not appended: 1E+5 becomes the operand text 1E5.
                if (buffer.Length == 0 && tokens.Count == 0 || IsExponentSign(buffer, chars, index)) {
                    continue;
                }
                AddOperator(tokens, buffer, chars[index]);
                continue;
            case '-':
                // With nothing pending and no operand just before it, a minus directly before a
                // digit becomes the sign of that number. Before anything else it is a negation
                // token. A minus as the last character is an error.
                if (buffer.Length == 0 && (tokens.Count == 0 || tokens[tokens.Count - 1].GetKind() == TokenKind.Operator)) {
                    if (index + 1 != chars.Length) {
                        if (DataConversionHelper.IsDecimalDigit(chars[index + 1])) {
                            buffer.Append(chars[index]);
                            continue;
                        }
                        AddNegation(tokens);
                        continue;
                    }
                    DiagramErrors.ThrowDiagramError(ErrorText);
                    continue;
                }
                // Inside an exponent (1E-5), or in an operand that begins with an opening brace,
                // the minus stays in the operand text. Anywhere else it is binary subtraction.
                if (IsExponentSign(buffer, chars, index) || StartsWithBrace(buffer)) {
                    buffer.Append(chars[index]);
                    continue;
                }
                AddOperator(tokens, buffer, chars[index]);
                continue;
            case '^':
                AddOperator(tokens, buffer, chars[index]);
                continue;
            case '=':
                AddOperator(tokens, buffer, chars[index]);
                continue;
            case '<':
                // A less-than sign as the very last character is dropped without an error.
                if (index + 1 == chars.Length) {
                    continue;
                }
                // Looks one character ahead for a two-character comparison. index++ consumes the
                // second character so it is not read again.
                switch (chars[index + 1]) {
                case '=':
                    AddOperator(tokens, buffer, StringTable.GetString2(-231447016));
                    index++;
                    continue;
                case '>':
                    AddOperator(tokens, buffer, StringTable.GetString2(-231447023));
                    index++;
                    continue;
                default:
                    AddOperator(tokens, buffer, '<');
                    continue;
                }
            case '>':
                // Same lookahead as for less-than: only an equals sign right after it forms the
                // two-character operator.
                if (index + 1 != chars.Length && chars[index + 1] == '=') {
                    AddOperator(tokens, buffer, StringTable.GetString2(-231446806));
                    index++;
                    continue;
                }
                AddOperator(tokens, buffer, '>');
                continue;
            }
            buffer.Append(chars[index]);
        }
        // Operand text left after the last character becomes the final token.
        if (buffer.Length != 0) {
            tokens.Add(FlushOperand(buffer));
        }
        switch (tokens.Count) {
        case 0:
            return null;
        case 1:
            return tokens[0];
        default:
            // The outermost fold starts at precedence 1, the level of the comparison operators.
            nodes = new ByteWriter[tokens.Count];
            for (k = 0; k < nodes.Length; k++) {
                nodes[k] = tokens[k];
            }
            return BuildSubtree(nodes, 0, nodes.Length - 1, 1);
        }
    }
    /// <summary>
    /// Parses from the opening parenthesis at index to its matching closing one. Each
    /// comma-separated argument is folded into its own tree and added as a child of function, and
    /// nested calls recurse. The return value is the index of the closing parenthesis. An empty
    /// name gives an operand group. A name is uppercased and resolved by the decoder, and an
    /// unknown name is an error.
    /// </summary>
    private int ParseFunction(ByteWriter function, System.Text.StringBuilder name, char[] chars, int index) {
        if (name.Length == 0) {
            function.Add(decoder.CreateBbwOperand());
            function.Add(TokenKind.Operand);
        } else {
            function.Add(TokenKind.Function);
            function.Add(decoder.ParseSpecialName(name.ToString().ToUpper()));
            function.Text = name.ToString();
            // Clears the caller's buffer so the name does not carry over into the next operand.
            name.Remove(0, name.Length);
            if (function.GetRecord() == null) {
                DiagramErrors.ThrowDiagramError(ErrorText);
            }
        }
        TokenList arguments = new TokenList();
        System.Text.StringBuilder buffer = new System.Text.StringBuilder();
        // Steps past the opening parenthesis before reading arguments.
        index++;
        for (; index < chars.Length; index++) {
            ByteWriter nested;
            char current = chars[index];
            switch (current) {
            case '\n':
                continue;
            case '\r':
                continue;
            case ' ':
                continue;
            // The last argument is flushed at the closing parenthesis. Empty parentheses add no
            // child.
            case ')':
                if (buffer.Length != 0) {
                    arguments.Add(FlushOperand(buffer));
                }
                if (arguments.Count != 0) {
                    function.Add(BuildTree(arguments));
                }
                return index;
            case ',':
                if (buffer.Length != 0) {
                    arguments.Add(FlushOperand(buffer));
                }
                // A comma with nothing before it is skipped, so f(,x) gets a single child rather
                // than an empty slot.
                if (arguments.Count == 0) {
                    continue;
                }
                function.Add(BuildTree(arguments));
                arguments.Clear();
                continue;
            case '(':
                if (IsRawFunctionName(buffer)) {
                    index = ReadParenthesized(chars, buffer, index);
                    continue;
                }
                nested = new ByteWriter();
                index = ParseFunction(nested, buffer, chars, index);
                AdjustFunctionArguments(nested);
                arguments.Add(nested);
                continue;
            case '\'':
                index = ReadQuotedName(chars, buffer, index);
                continue;
            case '"':
                index = ReadQuotedString(chars, buffer, index);
                continue;
            // The operator rules below repeat those in Parse, except that tokens go into the
            // current argument's list.
            case '&':
                AddOperator(arguments, buffer, chars[index]);
                continue;
            case '*':
                AddOperator(arguments, buffer, chars[index]);
                continue;
            case '/':
                AddOperator(arguments, buffer, chars[index]);
                continue;
            case '+':
                if (buffer.Length == 0 && arguments.Count == 0 || IsExponentSign(buffer, chars, index)) {
                    continue;
                }
                AddOperator(arguments, buffer, chars[index]);
                continue;
            case '-':
                if (buffer.Length == 0 && (arguments.Count == 0 || arguments[arguments.Count - 1].GetKind() == TokenKind.Operator)) {
                    if (index + 1 != chars.Length) {
                        if (DataConversionHelper.IsDecimalDigit(chars[index + 1])) {
                            buffer.Append(chars[index]);
                            continue;
                        }
                        AddNegation(arguments);
                        continue;
                    }
                    DiagramErrors.ThrowDiagramError(ErrorText);
                    continue;
                }
                if (IsExponentSign(buffer, chars, index) || StartsWithBrace(buffer)) {
                    buffer.Append(chars[index]);
                    continue;
                }
                AddOperator(arguments, buffer, chars[index]);
                continue;
            case '^':
                AddOperator(arguments, buffer, chars[index]);
                continue;
            case '=':
                AddOperator(arguments, buffer, chars[index]);
                continue;
            case '<':
                if (index + 1 == chars.Length) {
                    continue;
                }
                switch (chars[index + 1]) {
                case '=':
                    AddOperator(arguments, buffer, StringTable.GetString2(-231447016));
                    index++;
                    continue;
                case '>':
                    AddOperator(arguments, buffer, StringTable.GetString2(-231447023));
                    index++;
                    continue;
                default:
                    AddOperator(arguments, buffer, '<');
                    continue;
                }
            case '>':
                if (index + 1 != chars.Length && chars[index + 1] == '=') {
                    AddOperator(arguments, buffer, StringTable.GetString2(-231446806));
                    index++;
                    continue;
                }
                AddOperator(arguments, buffer, '>');
                continue;
            }
            buffer.Append(chars[index]);
        }
        // Reaching the end of the text without a closing parenthesis is an error for a named call.
        // An unnamed group just returns the end index, which also ends the caller's loop.
        if (function.GetKind() == TokenKind.Function) {
            DiagramErrors.ThrowDiagramError(ErrorText);
        }
        return index;
    }
    private static bool StartsWithBrace(System.Text.StringBuilder buffer) {
        bool result = false;
        if (buffer.Length > 0 && buffer[0] == '{') {
            result = true;
        }
        return result;
    }
    /// <summary>
    /// True only when the sign at index has a digit after it and follows a buffer ending in E or e.
    /// Everything before that E must be a digit or one of the characters plus, comma, minus or
    /// period. The buffer needs at least two characters. Example: buffer 2.5E with next character 3
    /// gives true, while buffer XE gives false because X ends the scan. A slash also leads to
    /// false.
    /// </summary>
    private static bool IsExponentSign(System.Text.StringBuilder buffer, char[] chars, int index) {
        if (index + 1 < chars.Length && DataConversionHelper.IsDecimalDigit(chars[index + 1])) {
            int length = buffer.Length;
            if (length >= 2) {
                if (buffer[length - 1] == 'E' || buffer[length - 1] == 'e') {
                    for (int position = length - 2; position >= 0; position--) {
                        switch (buffer[position]) {
                        case '+':
                            continue;
                        case ',':
                            continue;
                        case '-':
                            continue;
                        case '.':
                            continue;
                        case '/':
                            break;
                        case '0':
                            continue;
                        case '1':
                            continue;
                        case '2':
                            continue;
                        case '3':
                            continue;
                        case '4':
                            continue;
                        case '5':
                            continue;
                        case '6':
                            continue;
                        case '7':
                            continue;
                        case '8':
                            continue;
                        case '9':
                            continue;
                        }
                        return false;
                    }
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Must run after all arguments have been added. Depending on the function's record type, it
    /// inserts extra operand nodes whose values come from the byte sizes of the argument nodes, or
    /// it stores the child count in the record.
    /// </summary>
    private void AdjustFunctionArguments(ByteWriter function) {
        if (function.GetRecord() != null && function.GetChildren() != null) {
            ByteRecord condition;
            int argIndex, partIndex;
            JumpRecord skip;
            TaggedPayload padding, separator;
            int paddingOffset, separatorOffset;
            if (function.GetRecord() is PlaceholderRecord) {
                // This form needs exactly three children: a condition and two branches.
                if (function.GetChildren().Count != 3) {
                    DiagramErrors.ThrowDiagramError(ErrorText);
                }
                condition = (ByteRecord)decoder.CreateCjwOperand();
                int trueSize, falseSize;
                ByteWriter conditionNode = CreateNode(condition, TokenKind.Operand);
                skip = (JumpRecord)decoder.CreateHxOperand();
                ByteWriter skipNode = CreateNode(skip, TokenKind.Operand);
                trueSize = ((ByteWriter)function.GetChildren()[1]).GetSize();
                falseSize = ((ByteWriter)function.GetChildren()[2]).GetSize();
                // Worked example with condition and skip lengths of 4, true branch size 6 and
                // false branch size 4. The first value is 4+6+4+4+1 = 19, the second is 4+6 = 10,
                // and the skip offset is 4+4+1 = 9.
                condition.SetFirstValue(condition.GetLength() + trueSize + skip.GetLength() + falseSize + 1);
                condition.SetSecondValue(condition.GetLength() + trueSize);
                skip.SetOffset(skip.GetLength() + falseSize + 1);
                // Inserting at 2 before inserting at 1 keeps index 2 aimed at the slot before the
                // second branch. Children c,t,f become c,t,skip,f and then c,cond,t,skip,f.
                function.GetChildren().Insert(2, skipNode);
                function.GetChildren().Insert(1, conditionNode);
                return;
            }
            if (function.GetRecord() is PaddedStringRecord) {
                paddingOffset = 0;
                // Walks from the last child down to index 1, inserting an operand before each
                // child and leaving child 0 without one. Each payload is the previous payload plus
                // the child's size plus 5, with an extra 5 on the first pass. Sizes 3 and 7 as the
                // last two children give 0+7+5+5 = 17 before the 7, then 17+3+5 = 25 before the 3.
                for (argIndex = function.GetChildren().Count - 1; argIndex > 0; argIndex--) {
                    int size = ((ByteWriter)function.GetChildren()[argIndex]).GetSize();
                    padding = (TaggedPayload)decoder.CreateBigAltOperand();
                    padding.SetPayload(paddingOffset + size + 5);
                    if (paddingOffset == 0) {
                        padding.SetPayload(padding.GetPayload() + 5);
                    }
                    function.GetChildren().Insert(argIndex, CreateNode(padding, TokenKind.Operand));
                    paddingOffset = padding.GetPayload();
                }
                ((PaddedStringRecord)function.GetRecord()).SetCode(function.GetChildren().Count);
                return;
            }
            if (function.GetRecord() is ConcatenatedValue) {
                separatorOffset = 0;
                // Same scheme as the padded case, but the inserted operands come from
                // CreateBigOperand.
                for (partIndex = function.GetChildren().Count - 1; partIndex > 0; partIndex--) {
                    int partSize = ((ByteWriter)function.GetChildren()[partIndex]).GetSize();
                    separator = (TaggedPayload)decoder.CreateBigOperand();
                    separator.SetPayload(separatorOffset + partSize + 5);
                    if (separatorOffset == 0) {
                        separator.SetPayload(separator.GetPayload() + 5);
                    }
                    function.GetChildren().Insert(partIndex, CreateNode(separator, TokenKind.Operand));
                    separatorOffset = separator.GetPayload();
                }
                ((ConcatenatedValue)function.GetRecord()).SetCode(function.GetChildren().Count);
                return;
            }
            // For this record type no operands are inserted; only the child count is stored.
            if (function.GetRecord() is NamedStringRecord) {
                ((NamedStringRecord)function.GetRecord()).SetCode(function.GetChildren().Count);
            }
        }
    }
    private ByteWriter CreateNode(RecordBase record, TokenKind kind) {
        ByteWriter node = new ByteWriter();
        node.Add(record);
        node.Add(kind);
        return node;
    }
    /// <summary>
    /// Copies everything from the opening quote to the closing quote, both included, into buffer. A
    /// doubled quote inside collapses to one, because index++ and the loop increment skip the
    /// second copy. Example: "a""b" becomes "a"b". Returns the index of the closing quote. An
    /// unterminated string reaches the end of the text and throws.
    /// </summary>
    internal int ReadQuotedString(char[] chars, System.Text.StringBuilder buffer, int index) {
        buffer.Append(chars[index]);
        index++;
        for (; index < chars.Length; index++) {
            buffer.Append(chars[index]);
            if (chars[index] == '"') {
                if (index + 1 == chars.Length || chars[index + 1] != '"') {
                    break;
                }
                index++;
            }
        }
        if (index == chars.Length) {
            DiagramErrors.ThrowDiagramError(ErrorText);
        }
        return index;
    }
    /// <summary>
    /// Same doubling rule as ReadQuotedString, but an unterminated name raises no error and returns
    /// the text length instead.
    /// </summary>
    internal int ReadQuotedName(char[] chars, System.Text.StringBuilder buffer, int index) {
        buffer.Append(chars[index]);
        index++;
        for (; index < chars.Length; index++) {
            buffer.Append(chars[index]);
            if (chars[index] == '\'') {
                if (index + 1 == chars.Length || chars[index + 1] != '\'') {
                    break;
                }
                index++;
            }
        }
        return index;
    }
    /// <summary>
    /// Copies up to and including the first closing parenthesis without counting nested ones.
    /// Returns its index, or the text length when there is none.
    /// </summary>
    internal int ReadParenthesized(char[] chars, System.Text.StringBuilder buffer, int index) {
        buffer.Append(chars[index]);
        index++;
        for (; index < chars.Length; index++) {
            buffer.Append(chars[index]);
            if (chars[index] == ')') {
                break;
            }
        }
        return index;
    }
    /// <summary>
    /// Applies the same folding as the end of Parse, here to one function argument's tokens.
    /// </summary>
    internal ByteWriter BuildTree(TokenList tokens) {
        switch (tokens.Count) {
        case 0:
            return null;
        case 1:
            return tokens[0];
        default:
            ByteWriter[] nodes = new ByteWriter[tokens.Count];
            for (int k = 0; k < nodes.Length; k++) {
                nodes[k] = tokens[k];
            }
            return BuildSubtree(nodes, 0, nodes.Length - 1, 1);
        }
    }
    /// <summary>
    /// Makes the lowest-precedence operator in nodes[start..end] the root, with the left and right
    /// ranges as its children. The scan runs right to left and only a strictly lower value replaces
    /// the current choice, so the rightmost of equal operators wins and chains group to the left:
    /// 1-2-3 becomes (1-2)-3. In 2+3*4 the plus (3) is root over 2 and 3*4. An operator at exactly
    /// the caller's level is taken at once.
    /// </summary>
    internal ByteWriter BuildSubtree(ByteWriter[] nodes, int start, int end, int precedence) {
        int found, k;
        int lowest = 255;
        found = -1;
        ByteWriter root;
        for (k = end; k >= start; k--) {
            ByteWriter node = nodes[k];
            if (node.GetKind() == TokenKind.Operator) {
                if (node.Precedence == precedence) {
                    lowest = precedence;
                    found = k;
                    break;
                }
                if (node.Precedence < lowest) {
                    lowest = node.Precedence;
                    found = k;
                }
            }
        }
        if (found != -1) {
            root = nodes[found];
            if (found != start) {
                if (found - 1 == start) {
                    root.Add(nodes[found - 1]);
                } else {
                    root.Add(BuildSubtree(nodes, start, found - 1, lowest));
                }
            }
            if (found != end) {
                if (found + 1 == end) {
                    root.Add(nodes[found + 1]);
                } else {
                    root.Add(BuildSubtree(nodes, found + 1, end, lowest));
                }
            }
            return root;
        }
        // A range with no operator yields its first node; any other nodes in that range are not
        // attached.
        return nodes[start];
    }
    /// <summary>
    /// Case-insensitive comparison of the pending text with a single name from the string table.
    /// </summary>
    private bool IsRawFunctionName(System.Text.StringBuilder buffer) {
        bool result = false;
        string text = buffer.ToString();
        if (text != null && text.ToLower().Equals(StringTable.GetString2(-231446813))) {
            result = true;
        }
        return result;
    }
    /// <summary>
    /// Converts the pending text into an operand record and empties the buffer. Text the decoder
    /// cannot parse is a syntax error.
    /// </summary>
    private RecordBase FlushOperand(System.Text.StringBuilder buffer) {
        string text = buffer.ToString();
        buffer.Remove(0, buffer.Length);
        RecordBase record = decoder.ParseOperand(text);
        if (record == null) {
            DiagramErrors.ThrowDiagramError(ErrorText);
        }
        return record;
    }
    private void AddNegation(TokenList tokens) {
        // Passes 3 as the precedence, the same value AddOperator uses for plus and minus.
        tokens.Add(decoder.CreateBnxOperand(), 3);
    }
    /// <summary>
    /// Flushes any pending operand first, then adds the operand and the operator in one call. The
    /// operand is null when nothing is pending, for example right after a function call.
    /// Precedences: comparisons 1, &amp; 2, plus and minus 3, * and / 4, ^ 5.
    /// </summary>
    private void AddOperator(TokenList tokens, System.Text.StringBuilder buffer, char symbol) {
        RecordBase operand = null;
        if (buffer.Length != 0) {
            operand = FlushOperand(buffer);
        }
        RecordBase record = null;
        int precedence = 0;
        switch (symbol) {
        case '&':
            record = decoder.CreateAfwOperand();
            precedence = 2;
            break;
        case '*':
            record = decoder.CreateCmrOperand();
            precedence = 4;
            break;
        case '/':
            record = decoder.CreateVjOperand();
            precedence = 4;
            break;
        case '+':
            record = decoder.CreateBoolOperand();
            precedence = 3;
            break;
        case '-':
            record = decoder.CreateNullOperand();
            precedence = 3;
            break;
        case '^':
            record = decoder.CreateBpyOperand();
            precedence = 5;
            break;
        case '=':
            record = decoder.CreateDiyOperand();
            precedence = 1;
            break;
        case '<':
            record = decoder.CreateAfyOperand();
            precedence = 1;
            break;
        case '>':
            record = decoder.CreateVhOperand();
            precedence = 1;
            break;
        }
        tokens.Add(operand, record, precedence);
    }
    /// <summary>
    /// Handles the three two-character comparisons produced by the lookahead in Parse and
    /// ParseFunction. All three get precedence 1, and any other string adds a null record with
    /// precedence 0.
    /// </summary>
    private void AddOperator(TokenList tokens, System.Text.StringBuilder buffer, string symbol) {
        RecordBase operand = null;
        if (buffer.Length != 0) {
            operand = FlushOperand(buffer);
        }
        RecordBase record = null;
        int precedence = 0;
        if (symbol.Equals(StringTable.GetString2(-231447016))) {
            record = decoder.CreateCoyOperand();
            precedence = 1;
        } else if (symbol.Equals(StringTable.GetString2(-231447023))) {
            record = decoder.CreateBrlOperand();
            precedence = 1;
        } else if (symbol.Equals(StringTable.GetString2(-231446806))) {
            record = decoder.CreateCjiOperand();
            precedence = 1;
        }
        tokens.Add(operand, record, precedence);
    }
}
internal sealed class InvalidFormulaException : LabeledIntToken {
    public InvalidFormulaException() : base(2, StringTable.GetString2(-231448288), 1073741835) {
    }
}
/// <summary>
/// Fills an elliptical arc row while reading. OnProcess takes the IX and Del attributes, and OnEnd
/// walks the child elements, sending each of six recognised names to the matching Write method,
/// which passes the arc's cell to ApplyValue.
/// </summary>
internal sealed class EllipticalArcAdapter : ProcessingHandler {
    private Aspose.Diagram.EllipticalArcTo arc;
    public EllipticalArcAdapter(Aspose.Diagram.EllipticalArcTo row, DisposableBase context) : base(row.GetOwnerNode(), context) {
        arc = row;
    }
    protected override void OnEnd() {
        TokenReader reader = new TokenReader();
        reader.Name(string.Empty);
        // Children with any other name are skipped. The loop ends when ReadChild returns false.
        while (source.ReadChild(reader, StringTable.GetString2(-231419251))) {
            if (reader.Name() == StringTable.GetString2(-231420291)) {
                WriteX();
            } else if (reader.Name() == StringTable.GetString2(-231420323)) {
                WriteY();
            } else if (reader.Name() == StringTable.GetString2(-231420797)) {
                WriteA();
            } else if (reader.Name() == StringTable.GetString2(-231412290)) {
                WriteB();
            } else if (reader.Name() == StringTable.GetString2(-231422198)) {
                WriteC();
            } else if (reader.Name() == StringTable.GetString2(-231421462)) {
                WriteD();
            }
        }
    }
    /// <summary>
    /// Registers a MethodInvoker on this object for each of the six element names also matched in
    /// OnEnd.
    /// </summary>
    protected void RegisterHandlers() {
        GetOptions().Register(StringTable.GetString2(-231420291), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420299)) });
        GetOptions().Register(StringTable.GetString2(-231420323), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420331)) });
        GetOptions().Register(StringTable.GetString2(-231420797), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420773)) });
        GetOptions().Register(StringTable.GetString2(-231412290), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231451084)) });
        GetOptions().Register(StringTable.GetString2(-231422198), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231451128)) });
        GetOptions().Register(StringTable.GetString2(-231421462), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231451108)) });
    }
    protected override void OnProcess() {
        arc.IX = GetSource().ReadAttribute(StringTable.GetString2(-231419198), arc.IX);
        arc.Del = GetSource().ReadAttribute(StringTable.GetString2(-231419205), arc.Del);
    }
    public void WriteX() {
        ApplyValue(arc.X);
    }
    public void WriteY() {
        ApplyValue(arc.Y);
    }
    public void WriteA() {
        ApplyValue(arc.A);
    }
    public void WriteB() {
        ApplyValue(arc.B);
    }
    public void WriteC() {
        ApplyValue(arc.C);
    }
    public void WriteD() {
        ApplyValue(arc.D);
    }
}
/// <summary>
/// Writes one spline knot as a single element: a start tag, one fixed attribute, IX and Del, then
/// X, Y and A value elements, closed by EndEmptyOrFullElement. The call order in WriteAll is the
/// order in the output, with all attributes before any child element.
/// </summary>
internal sealed class SplineKnotWriter {
    private Aspose.Diagram.SplineKnot knot;
    private XmlStreamWriter writer;
    internal SplineKnotWriter(Aspose.Diagram.SplineKnot knot, XmlStreamWriter writer) {
        this.knot = knot;
        this.writer = writer;
    }
    internal void WriteAll() {
        writer.StartElement(StringTable.GetString2(-231419251));
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231466427), StringTable.GetString2(-231466277));
        writer.WriteAttribute(StringTable.GetString2(-231419198), knot.IX);
        writer.WriteAttribute(StringTable.GetString2(-231419205), knot.Del);
        WriteX();
        WriteY();
        WriteA();
        writer.EndEmptyOrFullElement();
    }
    internal void WriteX() {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231420291), knot.X);
    }
    internal void WriteY() {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231420323), knot.Y);
    }
    internal void WriteA() {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231420797), knot.A);
    }
}
/// <summary>
/// Stores the requested style and the face metrics, and derives em-scaled metrics, style flags and
/// a display name from them. Create hands out a FontDescriptorWriter for the three listed kinds and
/// throws for any other kind.
/// </summary>
internal abstract class FontBase : SectionNode {
    private System.Drawing.FontStyle style;
    protected FontFace metrics;
    private BlockKind kind;
    protected string displayName;
    /// <summary>
    /// displayName is built once, here. BuildName2 reads sheet and cachedName, so both must already
    /// hold values once base(context) returns.
    /// </summary>
    protected FontBase(BlockContext context, System.Drawing.FontStyle style, FontFace metrics, BlockKind kind) : base(context) {
        this.style = style;
        this.metrics = metrics;
        this.kind = kind;
        BuildName2();
    }
    [ConditionalWrite(true)]
    public virtual void WriteTo(System.IO.Stream stream) {
    }
    public static FontBase Create(BlockContext context, System.Drawing.FontStyle style, FontFace metrics, BlockKind kind) {
        switch (kind) {
        case BlockKind.Standard:
        case BlockKind.Composite:
        case BlockKind.Embedded:
            return new FontDescriptorWriter(context, style, metrics, kind);
        default:
            throw new System.InvalidOperationException(StringTable.GetString2(-231353928));
        }
    }
    /// <summary>
    /// Converts font units to a 1000-unit em with integer math, multiplying first. At 2048 units
    /// per em, 1638 gives 1638000/2048 = 799, truncated. Zero units per em throws
    /// DivideByZeroException.
    /// </summary>
    protected int ScaleToEm(int value) {
        return value * 1000 / metrics.GetUnitsPerEm();
    }
    /// <summary>
    /// True when italic is requested but the face itself is not italic, meaning the slant is not
    /// supplied by the font.
    /// </summary>
    public bool IsSyntheticItalic() {
        return (style & System.Drawing.FontStyle.Italic) != 0 && (metrics.GetStyle() & System.Drawing.FontStyle.Italic) == 0;
    }
    public bool IsSyntheticBold() {
        return (style & System.Drawing.FontStyle.Bold) != 0 && (metrics.GetStyle() & System.Drawing.FontStyle.Bold) == 0;
    }
    public string GetDisplayName() {
        return displayName;
    }
    /// <summary>
    /// Returns the scaled ascender with its sign flipped; Descent and LineGap keep the sign of
    /// their metrics.
    /// </summary>
    public int Ascent() {
        return -ScaleToEm(metrics.GetAscender());
    }
    public int Descent() {
        return ScaleToEm(metrics.GetDescender());
    }
    public int LineGap() {
        return ScaleToEm(metrics.GetLineGap());
    }
    /// <summary>
    /// 32 is always set. 64 is added for an italic face and 262144 for a bold face, judged by the
    /// face's own style rather than the requested one.
    /// </summary>
    public int StyleFlags() {
        int flags = 0;
        flags |= 32;
        flags |= (metrics.GetStyle() & System.Drawing.FontStyle.Italic) != 0 ? 64 : 0;
        flags |= (metrics.GetStyle() & System.Drawing.FontStyle.Bold) != 0 ? 262144 : 0;
        return flags;
    }
    /// <summary>
    /// The origin comes from the scaled minimums and the size from the scaled differences. Each is
    /// truncated separately, so right or bottom may differ by one from scaling the maximum
    /// directly.
    /// </summary>
    public System.Drawing.RectangleF GetBounds() {
        return new System.Drawing.RectangleF(ScaleToEm(metrics.GetMinX()), ScaleToEm(metrics.GetMinY()), ScaleToEm(metrics.GetMaxX() - metrics.GetMinX()), ScaleToEm(metrics.GetMaxY() - metrics.GetMinY()));
    }
    public float GetLineSpacing() {
        return metrics.GetLineSpacing();
    }
    internal override ResourceKind GetKind() {
        return ResourceKind.Font;
    }
    internal BlockKind GetKind2() {
        return kind;
    }
    /// <summary>
    /// Uses the PostScript name when present. Otherwise it takes the family name with each
    /// occurrence of one table string replaced by another.
    /// </summary>
    protected string ResolveText() {
        string name = metrics.GetPostScriptName();
        if (name == null) {
            name = metrics.GetFamilyName().Replace(StringTable.GetString2(-231421870), StringTable.GetString2(-231355835));
        }
        return name;
    }
    /// <summary>
    /// When full fonts are not embedded, the name starts with cachedName and a plus sign. Then come
    /// the resolved name and a suffix for synthetic bold, italic or both. Last, every occurrence of
    /// the string that ResolveText replaces is removed.
    /// </summary>
    protected void BuildName2() {
        System.Text.StringBuilder name = new System.Text.StringBuilder();
        if (!sheet.GetSaveOptions().GetEmbedFullFonts()) {
            name.Append(cachedName);
            name.Append('+');
        }
        name.Append(ResolveText());
        if (IsSyntheticBold() && IsSyntheticItalic()) {
            name.Append(StringTable.GetString2(-231355809));
        } else if (IsSyntheticBold()) {
            name.Append(StringTable.GetString2(-231355863));
        } else if (IsSyntheticItalic()) {
            name.Append(StringTable.GetString2(-231355843));
        }
        displayName = name.Replace(StringTable.GetString2(-231421870), string.Empty).ToString();
    }
}
internal sealed class BinaryHelpers {
    private BinaryHelpers() {
    }
    /// <summary>
    /// Rounds the quotient up when there is a remainder, so 10 and 4 give 3 while 8 and 4 give 2. A
    /// zero divisor throws DivideByZeroException. The long result is narrowed to int.
    /// </summary>
    public static int CeilDivide(long value, int divisor) {
        long quotient = value / divisor;
        if (value % divisor != 0L) {
            quotient++;
        }
        return (int)quotient;
    }
    /// <summary>
    /// Example: 13 to a multiple of 8 gives CeilDivide 2, then 16. Values already on a multiple
    /// stay unchanged.
    /// </summary>
    public static int RoundUp(long value, int multiple) {
        return CeilDivide(value, multiple) * multiple;
    }
    /// <summary>
    /// The stream must support seeking and SetLength. Position 13 with alignment 8 grows a shorter
    /// stream to 16 and moves the position to 16.
    /// </summary>
    public static void Align(System.IO.Stream stream, int alignment) {
        int aligned = RoundUp(stream.Position, alignment);
        if (stream.Length < aligned) {
            stream.SetLength(aligned);
        }
        stream.Position = aligned;
    }
    /// <summary>
    /// Reads 4096-byte chunks until Read returns 0 or less, starting at input's current position.
    /// Neither stream is rewound, flushed or closed.
    /// </summary>
    public static void CopyStream(System.IO.Stream input, System.IO.Stream output) {
        if (input == null) {
            throw new System.ArgumentNullException(StringTable.GetString2(-231279535));
        }
        if (output == null) {
            throw new System.ArgumentNullException(StringTable.GetString2(-231279580));
        }
        byte[] chunk = new byte[4096];
        while (true) {
            int read = input.Read(chunk, 0, chunk.Length);
            if (read <= 0) {
                return;
            }
            output.Write(chunk, 0, read);
        }
    }
    /// <summary>
    /// Adds a fixed tick offset to value and marks the result as UTC. Negative values are rejected
    /// with paramName. Sums beyond DateTime's range make the DateTime constructor throw.
    /// </summary>
    public static System.DateTime ToDateTime(long value, string paramName) {
        if (value < 0L) {
            throw new System.ArgumentOutOfRangeException(paramName);
        }
        long ticks = value + 504911232000000000L;
        return new System.DateTime(ticks, System.DateTimeKind.Utc);
    }
    /// <summary>
    /// Inverse of ToDateTime. Only Ticks is used, so the Kind of value is ignored. Times earlier
    /// than the offset throw.
    /// </summary>
    public static long ToTicks(System.DateTime value, string paramName) {
        long ticks = value.Ticks - 504911232000000000L;
        if (ticks < 0L) {
            throw new System.ArgumentOutOfRangeException(paramName);
        }
        return ticks;
    }
    /// <summary>
    /// Null and the empty string count as empty; whitespace-only strings do not.
    /// </summary>
    public static bool IsNotEmpty(string value) {
        return value != null && value.Length > 0;
    }
    public static void RequireNotEmpty(string value, string paramName) {
        if (!IsNotEmpty(value)) {
            throw new System.ArgumentException(StringTable.GetString2(-231350794), paramName);
        }
    }
}
/// <summary>
/// MeasureBounds resets the result and lets the segment drive the visits. Each rectangle found is
/// grown by half the current stroke width, mapped through the current combined transform and
/// unioned into bounds. The Visit/Leave pairs keep both stacks balanced.
/// </summary>
internal sealed class BoundsCalculator4 : NodeVisitor {
    private BezierBounds bezierBounds;
    private System.Drawing.RectangleF bounds;
    private bool hasBounds;
    private System.Collections.Stack strokeStack = new System.Collections.Stack();
    private System.Collections.Stack transformStack = new System.Collections.Stack();
    public BoundsCalculator4() {
    }
    public override void Visit(PageSetup page) {
    }
    public override void Leave(PageSetup page) {
    }
    public override void Visit(Drawing2 drawing) {
        PushTransform(drawing);
    }
    /// <summary>
    /// The element's own matrix, or identity when it has none, is combined with the matrix on top
    /// of the stack and pushed. Appending the parent applies the element's transform first. Every
    /// push needs a matching PopTransform.
    /// </summary>
    private void PushTransform(IDocumentSource element) {
        TransformMatrix matrix = element.GetDocument();
        if (matrix == null) {
            matrix = new TransformMatrix();
        }
        if (transformStack.Count > 0) {
            TransformMatrix parent = (TransformMatrix)transformStack.Peek();
            TransformMatrix combined = matrix.Clone();
            combined.Transform(parent, System.Drawing.Drawing2D.MatrixOrder.Append);
            transformStack.Push(combined);
            return;
        }
        transformStack.Push(matrix);
    }
    public override void Leave(Drawing2 drawing) {
        PopTransform();
    }
    private void PopTransform() {
        transformStack.Pop();
    }
    /// <summary>
    /// Text has no Leave call here, so its transform is pushed and popped around this one
    /// rectangle.
    /// </summary>
    public override void Visit(TextShape text) {
        PushTransform(text);
        AddBounds(text.GetBounds());
        PopTransform();
    }
    /// <summary>
    /// Half the owner's stroke width, or 0 when there is no owner, stays on the stack until Leave.
    /// Every rectangle added inside the geometry is grown by it.
    /// </summary>
    public override void Visit(ShapeGeometry geometry) {
        PushTransform(geometry);
        if (geometry.GetOwner3() != null) {
            strokeStack.Push(geometry.GetOwner3().GetStrokeWidth() / 2f);
            return;
        }
        strokeStack.Push(0f);
    }
    /// <summary>
    /// Pops in the reverse of the push order in Visit.
    /// </summary>
    public override void Leave(ShapeGeometry geometry) {
        strokeStack.Pop();
        PopTransform();
    }
    public override void OnBeginFigure(GeometryPath path) {
    }
    public override void OnEndFigure(GeometryPath path) {
    }
    /// <summary>
    /// Each point becomes a zero-size rectangle, so with a stroke it grows to a square of stroke
    /// width.
    /// </summary>
    public override void Visit(PointPath path) {
        foreach (System.Drawing.PointF point in path.GetPoints()) {
            AddPoint(point);
        }
    }
    public override void Visit(BezierSegment2 segment) {
        System.Drawing.RectangleF segmentBounds = GetBezierBounds().CalculateBounds(segment);
        AddBounds(segmentBounds);
    }
    public override void Visit(EmbeddedImage image) {
        AddBounds(image.GetBounds());
    }
    public override void Enter(BoundedElement element) {
        AddBounds(element.GetBounds());
    }
    public override void Enter(ControlPoint2 point) {
        AddPoint(point.GetLocation());
    }
    public override void Visit(BoxShape shape) {
        AddBounds(shape.GetBounds());
    }
    public override void Visit(CircleShape shape) {
        AddBounds(shape.GetBounds());
    }
    public override void Visit(OvalShape shape) {
        AddBounds(shape.GetBounds());
    }
    public override bool Visit(ClipElement clip) {
        return true;
    }
    /// <summary>
    /// Resets the result before each use, so one instance can measure several segments in turn. A
    /// null segment, or one that adds nothing, yields Empty. The stacks are not reset here.
    /// </summary>
    public System.Drawing.RectangleF MeasureBounds(GeometrySegment segment) {
        bounds = System.Drawing.RectangleF.Empty;
        hasBounds = false;
        if (segment == null) {
            return System.Drawing.RectangleF.Empty;
        }
        segment.Apply(this);
        return bounds;
    }
    /// <summary>
    /// Inflation happens before the transform, so a scale of 2 also doubles the stroke margin. The
    /// first rectangle replaces the result instead of being unioned with Empty, which would stretch
    /// the bounds to the origin.
    /// </summary>
    private void AddBounds(System.Drawing.RectangleF rect) {
        if (strokeStack.Count > 0) {
            float halfWidth = (float)strokeStack.Peek();
            rect = System.Drawing.RectangleF.Inflate(rect, halfWidth, halfWidth);
        }
        if (transformStack.Count > 0) {
            TransformMatrix matrix = (TransformMatrix)transformStack.Peek();
            rect = matrix.Transform(rect);
        }
        if (hasBounds) {
            bounds = System.Drawing.RectangleF.Union(bounds, rect);
            return;
        }
        bounds = rect;
        hasBounds = true;
    }
    private void AddPoint(System.Drawing.PointF point) {
        AddBounds(new System.Drawing.RectangleF(point, System.Drawing.SizeF.Empty));
    }
    /// <summary>
    /// Created on first use and reused by later Bezier segments.
    /// </summary>
    private BezierBounds GetBezierBounds() {
        if (bezierBounds == null) {
            bezierBounds = new BezierBounds();
        }
        return bezierBounds;
    }
}
