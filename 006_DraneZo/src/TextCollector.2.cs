/*
 * Collects decoded output as ASCII text. Bytes are mapped through the inherited table, and any
 * value above 127 is replaced by a question mark. A reset starts a new builder, and FinishText
 * turns the builder into text.
 */
using System.Text;

    internal sealed class TextCollector : BaseNode
    {
      private string text;
      private StringBuilder builder;

      public TextCollector(EncoderOptions a, BaseNode glyphSubstitutionTableReader)
        : base(a, glyphSubstitutionTableReader)
      {
        // Sets a single byte pattern and a list of three, both from looked-up strings, and an
        // empty decoder list.
        this.dmeg = new byte[1][]
        {
          Encoding.ASCII.GetBytes(StringTable5.Lookup(-844778153))
        };
        this.dmef = new byte[3][]
        {
          Encoding.ASCII.GetBytes(StringTable5.Lookup(-844702103)),
          Encoding.ASCII.GetBytes(StringTable5.Lookup(-844753817)),
          Encoding.ASCII.GetBytes(StringTable5.Lookup(-844753847))
        };
        this.dmeu(new DecoderBase[0]);
      }

      public string GetText()
      {
        return this.text;
      }

      public void SetText(string value)
      {
        this.text = value;
      }

      public override void __n9d2197e2c4a7425accd1acb8()
      {
        // Clears the previous result before the base reset, so GetText returns null until
        // FinishText runs.
        this.text = (string) null;
        this.builder = new StringBuilder();
        base.__n9d2197e2c4a7425accd1acb8();
      }

      protected override void AppendByte(int c)
      {
        byte value = this.dmei[c];
        // A mapped byte above 127 becomes 63, the code for a question mark.
        if ((int) value > (int) sbyte.MaxValue)
          value = (byte) 63;
        this.builder.Append((char) value);
        base.AppendByte(c);
      }

      public override void WriteValue(object v)
      {
        base.WriteValue(v);
      }

      protected override void FinishText()
      {
        this.text = this.builder.ToString();
        base.FinishText();
      }
    }
