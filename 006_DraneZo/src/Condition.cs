internal sealed partial class Condition : ict
{
  public static Condition Create(BinaryDataReader2 reader)
  {
    // Uses the glyph-table source when the context's fokp() is zero, otherwise the name table.
    return (reader.GetContext().fokp() == 0) ? new Condition(reader.ReadGlyphTable().bjrr()) : new Condition(reader.ReadNameTable().bnfq());
  }
}
