/// <summary>
/// Writes text through a UTF-8 StreamWriter with a 1024-character buffer and the chosen line break,
/// counting the characters written. The count in column is never reset at line breaks: every write,
/// including the newline's own characters, adds to it, so it is a running total. MarkColumn and the
/// unnamed distance method measure what was written after a mark.
/// </summary>
internal sealed class TextLineWriter : ITextBuffer {
    private readonly string newLine;
    private readonly System.IO.StreamWriter writer;
    private int markedColumn;
    private int column;
    public TextLineWriter(System.IO.Stream a, DraneZo.LineBreakStyle b, bool c = false) {
        newLine = GetNewLine(b);
        // leaveOpen is the negation of c, so the stream is closed along with this writer only when
        // c is true.
        writer = new System.IO.StreamWriter(a, System.Text.Encoding.UTF8, 1024, !c);
        writer.NewLine = newLine;
        SetColumn(0);
    }
    public TextLineWriter(System.IO.Stream a, bool b = false) {
        newLine = GetNewLine(DraneZo.LineBreakStyle.Auto);
        writer = new System.IO.StreamWriter(a, System.Text.Encoding.UTF8, 1024, !b);
        writer.NewLine = newLine;
        SetColumn(0);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public int GetCurrentColumn() {
        return column;
    }
    private void SetColumn(int a) {
        column = a;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public int __n909d152a585ae5e2ffda60b0() {
        int a = GetCurrentColumn() - markedColumn;
        return a;
    }
    private string GetNewLine(DraneZo.LineBreakStyle a) {
        switch (a) {
        case DraneZo.LineBreakStyle.Unix:
            return StringDecoder2.GetString(1580706464);
        case DraneZo.LineBreakStyle.Windows:
            return StringDecoder2.GetString(1580694430);
        case DraneZo.LineBreakStyle.Auto:
            return System.Environment.NewLine;
        default:
            throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1580942427), a, null);
        }
    }
    public void MarkColumn() {
        markedColumn = GetCurrentColumn();
    }
    public void WriteLineBreak() {
        // Skipped only before anything has been written, since the count never decreases.
        if (GetCurrentColumn() == 0) {
            return;
        }
        writer.WriteLine();
        SetColumn(GetCurrentColumn() + newLine.Length);
    }
    public void WriteLine(string a) {
        writer.WriteLine(a);
        // a must not be null, because its length is read after the line is written. Writing "abc"
        // with a two-character newline adds 5.
        SetColumn(GetCurrentColumn() + a.Length);
        SetColumn(GetCurrentColumn() + newLine.Length);
    }
    public void __nc8fb41e595cffe61f801d7f9(string a) {
        writer.Write(a);
        SetColumn(GetCurrentColumn() + a.Length);
    }
    public void __nc8fb41e595cffe61f801d7f9(char a) {
        writer.Write(a);
        SetColumn(GetCurrentColumn() + 1);
    }
    public void Close() {
        writer.Flush();
        writer.Close();
    }
}
