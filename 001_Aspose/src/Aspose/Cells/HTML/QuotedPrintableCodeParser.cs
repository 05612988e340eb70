/*
 * Encodes and decodes quoted-printable text between streams, using the given Encoding both to read
 * source characters and to write results. The encoder reads one character ahead so that a space
 * before a line break can be escaped, and it tracks line length to insert "=" soft breaks.
 * QPDecode0 decodes line by line through DecodeString. QPDecode walks characters, with
 * WriteEquation and WriteNotEquation calling each other for escapes, soft breaks and hard breaks.
 * Both decoders gather consecutive =XX escapes into one hex string, so UnHex decodes the bytes of
 * a multi-byte character together. Results come back as MemoryStreams rewound to position 0.
 */
using System;
using System.IO;
using System.Text;

namespace Aspose.Cells.HTML
{
    /// <summary>
    /// Qutoted_printable的C#实现
    /// 1.从流中读取字符，如果字符"="，则表示要编码，是编码格式的开始符，
    ///   编码格式为"=" + 两位数值，这两位数值翻译过来是：
    ///   转义出现的字符（0~255）以16进制展示出来第一位单独为“=”第二位开始算两位
    /// 2.如果没有读到“=”则直接输出字符
    /// 3.作用
    ///   方便携带所有可以携带的字符，如带回车，带结束符等
    /// </summary>
    class QuotedPrintableCodeParser
    {

        /// <summary>
        /// 等号
        /// </summary>
        const byte EQUALS = 61;
        /// <summary>
        /// 回车
        /// </summary>
        const byte CR = 13;
        /// <summary>
        /// 换行
        /// </summary>
        const byte LF = 10;
        const byte SPACE = 32;
        const byte TAB = 9;
        /// <summary>
        /// 感叹号
        /// </summary>
        const byte EXCLAMATION_MARK = 33;

        /// <summary>
        /// 通过流编码
        /// </summary>
        /// <param name="srcStream">原始数据流</param>
        /// <param name="encode">原始数据流的编码格式</param>
        /// <returns>编码后的流</returns>
        public static Stream QPEncode(Stream srcStream, Encoding encode)
        {
            // The writer is not disposed, because disposing a StreamWriter would also close this
            // MemoryStream before the caller reads it.
            Stream stream = new MemoryStream();
            StreamWriter sWriter = new StreamWriter(stream, encode);
            QPEncode(srcStream, sWriter, encode);
            stream.Flush();
            // Rewind so the caller reads the encoded text from its start; the inner overload has
            // already flushed the writer.
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        /// <summary>
        /// 通过读写流编码
        /// </summary>
        /// <param name="srcStream">原始输入流</param>
        /// <param name="sWriter">将编码之后的数据写入此流</param>
        /// <param name="encode">原始数据流的编码格式</param>
        public static void QPEncode(Stream srcStream, StreamWriter sWriter, Encoding encode)
        {
            // The source is decoded with the same encoding used for output, so the checks below
            // classify characters, not raw bytes.
            StreamReader sReader = new StreamReader(srcStream, encode);
            // count approximates the length of the current output line, starting at 1, and
            // triggers the soft breaks below.
            int count = 1;
            // ch0 is the character being encoded and ch1 the one after it. On empty input temp0 is
            // -1, the loop never runs, and the final check writes nothing.
            int temp0 = sReader.Read();
            char ch0 = (char)temp0;
            while (sReader.Peek() != -1)
            {
                int temp1 = sReader.Read();
                char ch1 = (char)temp1;

                // Control characters, '=', DEL and everything above '~' come here, except CR, LF
                // and space. Example: '=' (61) becomes "=3d", because Convert.ToString gives
                // lowercase hex.
                if ((ch0 < 33 ||
                    ch0 > 126 ||
                    ch0 == EQUALS) &&
                    ch0 != CR &&
                    ch0 != LF &&
                    ch0 != SPACE)
                {
                    string tmp = Convert.ToString((int)ch0, 16);
                    // Values below 16 need a leading zero to make two hex digits, so tab (9) is
                    // written as "=09".
                    if (ch0 < 16)
                    {
                        sWriter.Write("=0" + tmp);
                        count = count + 2;
                    }
                    else if (ch0 > 0x7F)
                    {

                        // Characters above 0x7F are written unescaped, and the writer's encoding
                        // turns them into bytes.
                        sWriter.Write(ch0);
                        count++;

                    }
                    else
                    {

                        // Reached by 16 to 31, '=' and 127, which all give exactly two hex digits.
                        sWriter.Write("=" + tmp);
                        count = count + tmp.Length;
                    }
                }
                else
                {
                    if (temp1 <= -1)
                    {
                        sWriter.Write(ch0);
                    }
                    else
                    {
                        ch1 = (char)temp1;
                        // A space just before CR or LF is written as "=20" so that it is not left
                        // as trailing whitespace on the line.
                        if ((ch0 == TAB || ch0 == SPACE) && (ch1 == LF || ch1 == CR))
                        {
                            sWriter.Write(ch0 == TAB ? "=09" : "=20");
                            count = count + 2;
                        }
                        else
                        {
                            sWriter.Write(ch0);
                        }
                    }

                }

                // Every written character except LF adds one to the line; escapes have already
                // added their extra two.
                if (ch0 != LF)
                    count++;

                // A hard line break comes next, so the next line starts counting from 1 again.
                if (ch1 == LF)
                    count = 1;

                // At 75 a soft break ("=" plus the writer's newline) is written and counting
                // restarts. Example: after 74 plain characters count is 75.
                if (count >= 75)
                {
                    sWriter.WriteLine("=");
                    count = 1;
                }
                // Shift the one-character window forward.
                temp0 = temp1;
                ch0 = ch1;
            }

            // The last character has no lookahead, so it uses its own rule: a final space becomes
            // "=20", PadLeft gives two digits, and characters above 127 pass through unchanged.
            if (temp0 != -1)
            {
                if ((ch0 < 33 || ch0 == 127 || ch0 == EQUALS) && ch0 != CR && ch0 != LF)
                    sWriter.Write("=" + Convert.ToString((int)ch0, 16).PadLeft(2, '0'));
                else
                    sWriter.Write(ch0);
            }

            sWriter.Flush();

        }

        /// <summary>
        /// Decodes one line that has no terminator. A run of =XX escapes is decoded as one byte
        /// sequence, a run of spaces becomes one space, and a lone '=' ending the line is dropped
        /// as a soft break.
        /// </summary>
        private static void DecodeString(string str, StreamWriter writer, Encoding encode)
        {
            if (string.IsNullOrEmpty(str)) return;
            char[] strchar = str.ToCharArray();
            for (int i = 0; i < strchar.Length; i++)
            {
                char charTemp = strchar[i];
                if (charTemp == '=')
                {
                    StringBuilder strLength = new StringBuilder();
                    // Steps three characters per escape. Example: "=48=69!" collects "4869", which
                    // decodes to "Hi", and the run stops at '!'.
                    for (; i < strchar.Length; i = i + 3)
                    {
                        if (strchar[i] == '=' && i + 2 < strchar.Length && IsHexChar(strchar[i + 1]) && IsHexChar(strchar[i + 2]))
                        {
                            strLength.Append(strchar[i + 1]);
                            strLength.Append(strchar[i + 2]);
                        }
                        else
                        {
                            if (strLength.Length > 0)
                            {
                                // Decode the collected bytes together, then step back so that the
                                // outer loop's i++ lands on the character that ended the run.
                                writer.Write(UnHex(strLength.ToString(), encode.WebName));
                                i--;
                            }
                            else if (i < strchar.Length - 1)
                            {
                                // An '=' that is not followed by two hex digits is copied as is,
                                // unless it ends the line as a soft break.
                                writer.Write(charTemp);
                            }
                            break;
                        }

                    }
                    // The run reached the end of the line, so the inner loop never wrote what it
                    // collected.
                    if (i >= strchar.Length && strLength.Length > 0)
                    {
                        writer.Write(UnHex(strLength.ToString(), encode.WebName));
                    }
                }
                else if (charTemp == ' ')
                {
                    // Skip the rest of a run of spaces; i-- leaves i on the last space so the
                    // outer i++ reaches the next character. Example: "a   b" is written as "a b".
                    i++;
                    for (; i < strchar.Length; i++)
                    {
                        charTemp = strchar[i];
                        if (charTemp != ' ')
                        {
                            i--;
                            break;
                        }
                    }
                    writer.Write(' ');
                }
                else
                {
                    writer.Write(charTemp);
                }
            }
        }

        /// <summary>
        /// 通过流解码QP码
        /// </summary>
        /// <param name="srcStream">原始输入流</param>
        /// <param name="encode">原始数据流的编码格式</param>
        /// <returns></returns>
        public static Stream QPDecode0(Stream srcStream, Encoding encode)
        {


            Stream stream = new MemoryStream();

            StreamWriter writer = new StreamWriter(stream, encode);

            StreamReader stremReader = new StreamReader(srcStream, encode);
            // ReadLine strips the CR, LF or CRLF terminators, and DecodeString writes no line
            // breaks of its own, so decoded lines are written back to back.
            while (stremReader.Peek() != -1)
            {

                string str = stremReader.ReadLine();
                DecodeString(str, writer, encode);

            }
            writer.Flush();
            stream.Position = 0;
            return stream;

        }

        /// <summary>
        /// 通过流解码QP码
        /// </summary>
        /// <param name="srcStream">原始输入流</param>
        /// <param name="encode">原始数据流的编码格式</param>
        /// <returns></returns>
        public static Stream QPDecode(Stream srcStream, Encoding encode)
        {

            Stream dstStream = new MemoryStream();

            StreamWriter sWriter = new StreamWriter(dstStream, encode);

            StreamReader sReader = new StreamReader(srcStream, encode);
            // WriteEquation handles '='; every other character, including line breaks, goes to
            // WriteNotEquation, which may read further characters itself.
            while (sReader.Peek() != -1)
            {
                char ch1 = (char)sReader.Read();
                if (ch1 == '=')
                {
                    // true means the '=' and the two characters after it were copied as they are.
                    if (WriteEquation(ch1, sReader, sWriter, encode))
                        continue;
                }
                else
                {
                    WriteNotEquation(ch1, sReader, sWriter, encode);
                }

                sWriter.Flush();
            }

            dstStream.Position = 0;
            return dstStream;
        }

        /// <summary>
        /// ch1 is the '=' already read. Returns false after a soft break ("=\n" or "=\r\n"), where
        /// nothing is written, or after decoding a run of escapes. Returns true only when the next
        /// two characters are not both hex digits, in which case all three are copied as they are.
        /// </summary>
        private static bool WriteEquation(char ch1, StreamReader sReader,
            StreamWriter sWriter, Encoding encode)
        {

            char ch2 = (char)sReader.Read();
            if (ch2 == LF)
            {
                return false;
            }

            char ch3 = (char)sReader.Read();
            if (ch2 == CR && ch3 == LF)
            {
                return false;
            }
            if (!IsHexChar(ch2) || !IsHexChar(ch3))
            {

                sWriter.Write(ch1);
                sWriter.Write(ch2);
                sWriter.Write(ch3);
                return true;
            }
            StringBuilder strBlder = new StringBuilder();
            strBlder.Append(ch2);
            strBlder.Append(ch3);
            int next = sReader.Read();
            ch1 = (char)next;
            // Keep collecting while escapes follow each other, so bytes split by a soft break are
            // still decoded together. Example: "=C3=\r\n=A9" collects "C3A9".
            while (ch1 == '=')
            {
                ch2 = (char)sReader.Read();
                // After "=\n" only one character is read, so the character after the LF is not
                // taken as part of the pair.
                ch3 = ch2 == '\n' ? ch2 : (char)sReader.Read();
                // Skip a soft line break.
                if (!(ch2 == '\r' && ch3 == '\n') && ch2 != '\n')
                {
                    strBlder.Append(ch2);
                    strBlder.Append(ch3);
                }
                next = sReader.Read();
                ch1 = (char)next;
            }
            if (strBlder.Length > 0)
            {
                sWriter.Write(UnHex(strBlder.ToString(), encode.WebName));
            }
            // next is the first character after the run; unless the stream has ended, it is passed
            // on so that it is not lost.
            if (next != -1)
                WriteNotEquation(ch1, sReader, sWriter, encode);
            return false;
        }

        /// <summary>
        /// Writes ch1, treating CR+LF or a lone LF as a hard break written as CRLF. After a break,
        /// two spaces merge the break and the spaces into one space, a single space is dropped, '='
        /// goes to WriteEquation, and another CR or LF recurses.
        /// </summary>
        private static void WriteNotEquation(char ch1, StreamReader sReader,
        StreamWriter sWriter, Encoding encode)
        {
            // The LF is consumed only after Peek has seen it, so a lone CR falls to the else
            // branch and is written unchanged.
            if ((ch1 == CR && sReader.Peek() == LF && sReader.Read() == LF) || ch1 == LF)
            {
                // Line break
                int ch2 = sReader.Read();
                if (ch2 == -1)
                {
                    sWriter.Write('\r');
                    sWriter.Write('\n');
                }
                else if (ch2 == 0x20)
                {
                    // White space removal.
                    int ch3 = sReader.Read();
                    // Example: "a\r\n  b" becomes "a b": the break is dropped and the two spaces
                    // merge into one.
                    if (ch3 != -1 && ch3 == 0x20)
                    {
                        sWriter.Write(' ');
                    }
                    else
                    {
                        sWriter.Write('\r');
                        sWriter.Write('\n');
                        if (ch3 == '=')
                        {
                            WriteEquation('=', sReader, sWriter, encode);
                        }
                        else if (ch3 != -1)
                        {
                            sWriter.Write((char)ch3);
                        }
                    }
                }
                else
                {
                    sWriter.Write('\r');
                    sWriter.Write('\n');
                    if (ch2 == '=')
                    {
                        WriteEquation('=', sReader, sWriter, encode);
                    }
                    else if (ch2 == CR || ch2 == LF)
                    {
                        // Each further break recurses once, so "\n\n" produces two CRLFs.
                        WriteNotEquation((char)ch2, sReader, sWriter, encode);
                    }
                    else
                    {
                        sWriter.Write((char)ch2);
                    }
                }
            }
            else
            {
                sWriter.Write(ch1);
            }
        }

        private static bool IsHexChar(char c)
        {

            // Accepts ASCII hex digits in either case, which includes the lowercase escapes that
            // QPEncode writes.
            return (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
        }

        /// <summary>
        /// 根据charset解码16进制数据为10进制字符串
        /// </summary>
        /// <param name="hex"></param>
        /// <param name="charset"></param>
        /// <returns></returns>
        private static String UnHex(String hex, String charset)
        {
            if (hex == null)
            {
                throw new ArgumentNullException("hex");
            }
            // Commas, LFs, backslashes and spaces are removed before pairing, so "48 69" parses
            // the same as "4869".
            hex = hex.Replace(",", "");
            hex = hex.Replace("\n", "");
            hex = hex.Replace("\\", "");
            hex = hex.Replace(" ", "");
            if (hex.Length % 2 != 0)
            {
                hex = hex + "20";
            }
            byte[] hexByte = new byte[hex.Length / 2];
            int index = 0;
            while (index < hexByte.Length)
            {
                try
                {
                    // Each byte comes from the two characters at index*2; any parse failure is
                    // rethrown as a CellsException of type InvalidData.
                    hexByte[index] = Byte.Parse(hex.Substring(index * 2, 2), System.Globalization.NumberStyles.HexNumber);
                }
                catch
                {
                    throw new CellsException(ExceptionType.InvalidData, "Invalid hex number: " + hex + " !");
                }
                index++;
            }
            // Encoding.GetEncoding throws if charset names no known encoding.
            Encoding encodeUTF8 = Encoding.GetEncoding(charset);
            return encodeUTF8.GetString(hexByte);
        }
    }
}
