/// <summary>
/// Collects drawn text instead of rendering it. DrawText appends each string and a space to the
/// current buffer. Commit adds the finished buffer to the line list, and depth tracks nested
/// Validate calls. Copies and Merge share the line list and buffer by reference.
/// </summary>
internal sealed class TextCollector : GraphicsElement, IState {
    protected int depth;
    private System.Collections.Generic.List<string> lines;
    private System.Text.StringBuilder current;
    private bool active = true;
    public TextCollector() {
        Initialize();
    }
    /// <summary>
    /// The copy shares lines and current with the source, so text drawn through either reaches the
    /// same list.
    /// </summary>
    internal TextCollector(TextCollector source, bool isActive) : base(source) {
        active = isActive;
        lines = source.lines;
        current = source.current;
        depth = source.depth;
    }
    private static readonly string typeName = typeof(TextCollector).FullName;
    public static readonly string LogMessagesKey = string.Concat(typeName, StringDecoder2.DecodeString(1580219124));
    public static readonly string OptionKey = string.Concat(typeName, StringDecoder2.DecodeString(1580219011));
    internal override void Flush3() {
        base.Flush3();
        Initialize();
    }
    private void Initialize() {
        base.SetTransformState(new FontWrapper(FontFactory5.GetInstance2().CreateFont(StringDecoder2.DecodeString(1580219056), 12f, System.Drawing.FontStyle.Regular)));
        lines = new System.Collections.Generic.List<string>();
        depth = 0;
        active = true;
    }
    internal override void Save2() {
    }
    internal override void FillBackground() {
        Validate(string.Empty);
    }
    /// <summary>
    /// A non-empty buffer is committed unless it equals the last line; depth rises only when this
    /// commits the first line.
    /// </summary>
    internal override void SaveAndClose() {
        bool hasText = current != null && current.Length > 0;
        if (hasText) {
            bool hasLines = lines.Count > 0;
            if (hasLines) {
                bool changed = !lines[lines.Count - 1].Equals(current.ToString());
                if (changed) {
                    Commit();
                }
            } else {
                Commit();
                depth++;
            }
        }
    }
    internal override void Release() {
        bool wasActive = active;
        if (wasActive) {
            active = false;
        }
    }
    internal override void SetPageSize(System.Drawing.Size size) {
    }
    internal override bool IsRenderable() {
        return false;
    }
    internal override void Reset4() {
        lines.Clear();
        depth = 0;
    }
    internal override void ResetWithFlag(bool clearAll) {
        NewBuffer();
        bool clear = clearAll;
        if (clear) {
            lines.Clear();
            depth = 0;
        } else {
            // Example: depth 3 becomes 2, and depth 1 becomes 0.
            depth = depth > 1 ? depth - 1 : 0;
        }
    }
    private void NewBuffer() {
        current = new System.Text.StringBuilder();
    }
    public void Reset() {
    }
    public bool Validate(string name) {
        float width = GetPageSize().Width;
        return Validate(width, (float)GetPageSize().Height);
    }
    public bool Validate(float width, float height) {
        // Every call discards the buffer, and DrawText needs a buffer from this, ResetWithFlag or
        // a copy.
        current = new System.Text.StringBuilder();
        depth++;
        bool nested = depth > 1;
        if (nested) {
            active = true;
        }
        return true;
    }
    public void Commit() {
        bool hasText = current.Length > 0;
        if (hasText) {
            current.Append(StringDecoder2.DecodeString(1580291592));
            lines.Add(current.ToString());
        }
    }
    internal void FlushPending(int level) {
        // Commits when depth equals level and either the buffer differs from the last line, or
        // there are no lines yet and the buffer has text.
        bool pending = depth == level && (lines.Count > 0 && !lines[lines.Count - 1].Equals(current.ToString()) || lines.Count == 0 && current != null && current.Length > 0);
        if (pending) {
            Commit();
        }
    }
    public int Count() {
        int count = depth;
        return count;
    }
    public void Merge(IState other) {
        // other must be a TextCollector, or the cast throws InvalidCastException.
        lines = ((TextCollector)(object)other).lines;
        current = ((TextCollector)(object)other).current;
        depth = other.Count();
    }
    internal override GraphicsElement Clone4() {
        TextCollector copy = new TextCollector(this, true);
        GraphicsElement result = copy;
        return result;
    }
    internal GraphicsElement CloneWriter() {
        GraphicsElement copy = new TextCollector(this, true);
        return copy;
    }
    internal override void DrawText(string text, double x, double y) {
        current.Append(text);
        current.Append(' ');
    }
    public override string ToString() {
        return StringDecoder2.DecodeString(1580210070);
    }
    internal override void ReportMessage(string message) {
        bool enabled = GetBoolProperty(LogMessagesKey);
        if (enabled) {
            bool toConsole = TraceRegistry.IsConsoleEnabled();
            if (toConsole) {
                System.Console.Error.WriteLine(message);
            }
            TraceRegistry.GetErrors().Add(new CanvasException(StringDecoder2.DecodeString(1580205540) + message));
        }
    }
    internal System.Collections.Generic.List<string> GetLines() {
        System.Collections.Generic.List<string> result = lines;
        return result;
    }
    /// <summary>
    /// Negative bounds become 0, and an end of 0 or at least Count means through the last line.
    /// Example: three lines with (1, 0) give lines[1] + " " + lines[2] + " ". No lines, or a start
    /// at or past Count, gives null.
    /// </summary>
    internal string JoinLines(int start, int end) {
        System.Text.StringBuilder builder;
        string result;
        bool negativeStart = start < 0;
        if (negativeStart) {
            start = 0;
        }
        bool negativeEnd = end < 0;
        if (negativeEnd) {
            end = 0;
        }
        bool hasLines = lines != null && lines.Count > 0 && start < lines.Count;
        if (hasLines) {
            bool toLast = end == 0 || !(end < lines.Count);
            if (toLast) {
                end = lines.Count;
            }
            builder = new System.Text.StringBuilder();
            for (int i = start; i < end; i++) {
                builder.Append(lines[i]);
                builder.Append(' ');
            }
            result = builder.ToString();
        } else {
            result = null;
        }
        return result;
    }
}
