/*
 * Builds a PayloadEntry, made of a text label and a byte array, from a shared list of ten
 * CharTransformer instances. The constructor walks CipherConstants.seedTable one column per
 * character of the key text. For each column it picks a transformer and stores
 * transformer.CreateFor(text) in encoderMap under that column's third-row byte. BuildResult then
 * feeds defaultIv through the map. BuildText collects distinct chunks trimmed to tableSize
 * characters, and BuildBytes fills chunkSize bytes in pairs.
 */
#nullable disable
using System.Collections.Generic;

internal sealed class EncoderBuilder
{
    internal static readonly List<CharTransformer> Encoders;
    private Dictionary<byte, CharTransformer> encoderMap;
    private static int encoderCount;
    private readonly List<int> usedPositions = new List<int>();

    static EncoderBuilder()
    {
      EncoderBuilder.Encoders = new List<CharTransformer>();
      EncoderBuilder.Encoders.Add((CharTransformer) new KeyedStringMask(StringResolver.bsm(-1069154814)));
      EncoderBuilder.Encoders.Add((CharTransformer) new XorStringDecoder(StringResolver.bsm(-1069154780)));
      EncoderBuilder.Encoders.Add((CharTransformer) new XorKeyedString(StringResolver.bsm(-1069159956)));
      EncoderBuilder.Encoders.Add((CharTransformer) new StringTransform(StringResolver.bsm(-1069159949)));
      EncoderBuilder.Encoders.Add((CharTransformer) new CharCodec(StringResolver.bsm(-1069160057)));
      EncoderBuilder.Encoders.Add((CharTransformer) new TableTextCodec(StringResolver.bsm(-1069158008)));
      EncoderBuilder.Encoders.Add((CharTransformer) new StringDecoder(StringResolver.bsm(-1069160021)));
      EncoderBuilder.Encoders.Add((CharTransformer) new aca(StringResolver.bsm(-1069160002)));
      EncoderBuilder.Encoders.Add((CharTransformer) new wg(StringResolver.bsm(-1069160116)));
      EncoderBuilder.Encoders.Add((CharTransformer) new KeyedCharMap(StringResolver.bsm(-1069160105)));
    }

    private EncoderBuilder(string text)
    {
      this.usedPositions.Clear();
      // encoderCount is static but is reset here from the shared list for each instance.
      EncoderBuilder.encoderCount = EncoderBuilder.Encoders.Count;
      int length = text.Length;
      this.SetEncoderMap(new Dictionary<byte, CharTransformer>());
      for (int index = 0; index < length; ++index)
      {
        int num1 = CipherConstants.seedTable[0, index];
        int num2 = CipherConstants.seedTable[1, index];
        // num3 is the absolute difference of the first two seed rows for this column.
        int num3 = num2 > num1 ? num2 - num1 : num1 - num2;
        // num3 & (num3 - 1) clears the lowest set bit, so the whole expression keeps only that
        // bit. It equals 1 exactly when num3 is odd: 7 gives 1, but 6 gives 2.
        if ((num3 & ~(num3 & num3 - 1)) == 1)
        {
          int position = this.NextFreePosition(num3 % EncoderBuilder.encoderCount);
          CharTransformer transformer = EncoderBuilder.Encoders[position];
          // Dictionary.Add throws on a duplicate key, so the third-row bytes for the columns used
          // must be distinct. The table also needs at least text.Length columns.
          this.GetEncoderMap().Add(CipherConstants.seedTable[2, index], transformer.CreateFor(text));
        }
        else
        {
          // Even differences probe from the other end: with ten transformers, num3 = 6 starts at 9
          // - 6 = 3.
          int position = this.NextFreePosition(9 - num3 % EncoderBuilder.encoderCount);
          CharTransformer transformer = EncoderBuilder.Encoders[position];
          this.GetEncoderMap().Add(CipherConstants.seedTable[2, index], transformer.CreateFor(text));
        }
      }
    }

    internal EncoderBuilder()
      : this(CipherConstants.defaultKey)
    {
    }

    internal Dictionary<byte, CharTransformer> GetEncoderMap() => this.encoderMap;

    internal void SetEncoderMap(Dictionary<byte, CharTransformer> value) => this.encoderMap = value;

    /// <summary>
    /// Linear probing over usedPositions, wrapping to 0 once. For example, with {3, 4} already
    /// used, a request for 3 returns 5. On a second wrap it gives up and returns the requested
    /// position even though it is taken. The result is always recorded as used.
    /// </summary>
    private int NextFreePosition(int position)
    {
      int num1 = position;
      int num2 = 0;
      while (this.usedPositions.Contains(num1))
      {
        ++num1;
        if (num1 >= EncoderBuilder.encoderCount)
        {
          num1 = 0;
          if (num2 != 0)
          {
            num1 = position;
            break;
          }
          ++num2;
        }
      }
      this.usedPositions.Add(num1);
      return num1;
    }

    private string BuildText(string text, int length)
    {
      string str1 = string.Empty;
      // The order follows the dictionary's enumeration, which the Dictionary contract does not
      // specify.
      foreach (byte key in this.GetEncoderMap().Keys)
      {
        CharTransformer transformer = this.GetEncoderMap()[key];
        string str2 = transformer.Transform(text);
        while (!string.IsNullOrEmpty(str2))
        {
          // The transformed text is cut into chunks of djy() characters. A chunk is appended only
          // if it is not already contained in the text so far. Substring throws if the last piece
          // is shorter than djy().
          string str3 = str2.Substring(0, transformer.djy());
          if (!str1.Contains(str3))
            str1 += str3;
          str2 = str2.Remove(0, transformer.djy());
        }
      }
      // Trimming alternates by parity: an even length drops the first character, an odd one drops
      // the last. For example, 6 becomes 5 and then 4.
      while (str1.Length > length)
        str1 = str1.Length % 2 == 0 ? str1.Remove(0, 1) : str1.Remove(str1.Length - 1, 1);
      return str1;
    }

    /// <summary>
    /// Each map entry adds a MixByte and a MaskByte at the same text index. The index cycles from 0
    /// to text.Length - 2. Filling stops once num reaches length - 1, so for an odd length the last
    /// byte stays 0. With length 5, two pairs are written and byte 4 is left at 0.
    /// </summary>
    private byte[] BuildBytes(string text, int length)
    {
      int index2 = 0;
      int num = 0;
      byte[] numArray = new byte[length];
      do
      {
        foreach (byte key in this.GetEncoderMap().Keys)
        {
          CharTransformer transformer = this.GetEncoderMap()[key];
          numArray[num] = transformer.MixByte(text, index2);
          numArray[num + 1] = transformer.MaskByte(text, index2);
          ++index2;
          index2 = index2 < text.Length - 1 ? index2 : 0;
          num += 2;
          if (num >= length - 1)
            break;
        }
      }
      while (num < length - 1);
      return numArray;
    }

    internal PayloadEntry BuildResult()
    {
      PayloadEntry entry = new PayloadEntry();
      entry.SetLabel(this.BuildText(CipherConstants.defaultIv, CipherConstants.tableSize));
      entry.SetPayload(this.BuildBytes(CipherConstants.defaultIv, CipherConstants.chunkSize));
      return entry;
    }

    /// <summary>
    /// Uses CipherConstants.defaultKey through the parameterless constructor.
    /// </summary>
    internal static PayloadEntry GenerateDefault()
    {
      EncoderBuilder builder = new EncoderBuilder();
      return builder.BuildResult();
    }
}
