/// <summary>
/// Представляет элемент ASN.1 в кодировке BER.
/// </summary>
internal class AsnElement
{
    private System.Collections.Generic.List<AsnElement> children;
    private bool indefiniteLength;
    private byte[] content;
    private AsnElement parent;
    private byte tag;
    private byte unusedBits;
    private System.Nullable<ulong> cachedLength;

    /// <summary>
    /// Инициализирует пустой экземпляр. Используется для наследуемых классов,
    /// которые не предполагают установку своих свойств через конструктор.
    /// </summary>
    protected AsnElement()
    {
        this.Initialize();
    }

    public AsnElement(AsnElement another) : this()
    {
        // The copy is made by encoding the source and parsing the bytes again, so it shares no
        // children with it; the parent reference, however, is shared.
        this.Load(another.GetEncodedBytes());
        this.parent = another.parent;
    }

    /// <summary>
    /// Инициализирует новый экземпляр из файла по указанному пути.
    /// </summary>
    /// <param name="sourcePath">Путь к файлу.</param>
    /// <exception cref="ArgumentNullException">
    /// Параметр sourcePath равен null.
    /// </exception>
    /// <exception cref="FileNotFoundException">
    /// Файл, отображаемый в sourcePath, не найден.
    /// </exception>
    public AsnElement(string sourcePath) : this()
    {
        System.IO.FileStream s = new System.IO.FileStream(
            sourcePath,
            System.IO.FileMode.Open,
            System.IO.FileAccess.Read);

        try
        {
            byte[] data = new byte[s.Length];
            // A single Read call is trusted to fill the whole buffer; a short read would leave
            // trailing zero bytes for Load.
            s.Read(data, 0, data.Length);

            if (!Load(data))
                throw new System.IO.InvalidDataException();
        }
        finally
        {
            s.Dispose();
        }
    } // ctor

    /// <summary>
    /// Инициализирует новый экземпляр с заданным типом и родителем.
    /// </summary>
    /// <param name="sourceType">
    /// Байт тега элемента.
    /// </param>
    /// <param name="parent">Элемент, добавляемый в качестве дочернего.</param>
    public AsnElement(byte sourceType, AsnElement parent)
    {
        this.Initialize();

        this.tag = sourceType;
        // Despite the parameter name, the given element is attached as a child of the new one;
        // null is ignored.
        this.AddChild(parent);
    }

    /// <summary>
    /// Инициализирует новый экземпляр с заданным типом и значением.
    /// </summary>
    /// <param name="sourceType">
    /// Байт тега элемента.
    /// </param>
    /// <param name="data">Массив, используемый для инициализации поля данных.</param>
    public AsnElement(byte sourceType, byte[] data)
    {
        this.Initialize();

        this.tag = sourceType;
        this.content = data;
    }

    /// <summary>
    /// Получает данные объекта. Если объект является составным,
    /// возвращается массив с закодированными дочерними элементами.
    /// </summary>
    public byte[] EncodeContent()
    {
        System.IO.MemoryStream s = new System.IO.MemoryStream();

        if (this.GetChildCount() == 0)
        {
            if (this.content != null)
                s.Write(this.content, 0, this.content.Length);
        }
        else
        {
            for (int i = 0; i < this.GetChildCount(); i++)
                this[i].WriteTo(s);
        }

        s.Position = 0;

        return s.ToArray();
    } // method: EncodeContent

    /// <summary>
    /// Задает данные объекта. Допускается только для объекта без дочерних элементов.
    /// </summary>
    public void SetContent(byte[] value)
    {
        // Content and children are exclusive: once children exist, the encoder ignores content.
        if (this.children.Count > 0)
            throw new System.Exception(StringDecoder2.GetString(1581118367));

        this.content = value;
        this.cachedLength = null;
    }

    /// <summary>
    /// Получает длину полезной нагрузки.
    /// </summary>
    public ulong GetLengthValue()
    {
        // The length is computed once and cached; SetContent and AddChild on this element clear the
        // cache, but changes made inside its children do not.
        if (this.cachedLength == null)
            this.cachedLength = this.ComputeLength();

        return this.cachedLength.Value;
    }

    /// <summary>
    /// Получает размер элемента в байтах вместе с тегом и длиной.
    /// </summary>
    public ulong GetEncodedSize()
    {
        ulong length = this.GetLengthValue();

        // Tag byte plus length field plus payload; for example, a 200-byte payload takes a
        // three-byte length field, giving 204 bytes.
        return 1 + this.GetLengthSize(length) + length;
    }

    /// <summary>
    /// Возвращает закодированное представление элемента.
    /// </summary>
    public byte[] GetEncodedBytes()
    {
        System.IO.MemoryStream s = new System.IO.MemoryStream();
        this.WriteTo(s);
        s.Position = 0;
        return s.ToArray();
    }

    /// <summary>
    /// Получает родительский элемент.
    /// </summary>
    public AsnElement GetParent()
    {
        return this.parent;
    }

    /// <summary>
    /// Возвращает субэлемент по его порядковому номеру. 
    /// </summary>
    /// <param name="iPos">Порядковый номер субэлемента.</param>
    public AsnElement this[int iPos]
    {
        get
        {
            // An index past the end returns null instead of throwing; a negative index still
            // throws.
            if (iPos >= this.children.Count)
                return null;

            return this.children[iPos];
        } // get: this[int]
    } // property: this[int]

    /// <summary>
    /// Возвращает дочерний элемент по указанной строке.
    /// </summary>
    /// <param name="hierarchy">
    /// Иерархия элементов вида: "/0/2/24/3/5" или "/4/-3/3".
    /// </param>
    public AsnElement this[string hierarchy]
    {
        get
        {
            if (hierarchy == null || hierarchy.Trim() == string.Empty)
                return this;

            hierarchy = hierarchy.Trim();

            AsnElement sour = this;

            string[] arSize = hierarchy.Split('/');

            try
            {
                // The loop starts at 1 because a leading slash leaves an empty first part; a
                // non-numeric part or a missing child makes the result null.
                for (int i = 1; i < arSize.Length; i++)
                {
                    sour = sour[int.Parse(arSize[i])];
                }
            }
            catch
            {
                sour = null;
            }

            return sour;
        } // get: this[string]
    } // property: this[string]

    /// <summary>
    /// Возвращает количество дочерних объектов.
    /// </summary>
    public long GetChildCount()
    {
        return this.children.Count;
    }

    /// <summary>
    /// Получает байт тега объекта.
    /// </summary>
    public byte GetTagByte()
    {
        return this.tag;
    }

    /// <summary>
    /// Установка байта тега объекта.
    /// </summary>
    public void SetTagByte(byte type)
    {
        this.tag = type;
    }

    /// <summary>
    /// Получает тип объекта без признака составного объекта.
    /// </summary>
    public Asn1Tag GetTagType()
    {
        return this.ToTagType(this.tag);
    }

    /// <summary>
    /// Получает тип объекта без битов класса.
    /// </summary>
    public byte GetBaseTagType()
    {
        // Clearing the two class bits after the constructed bit is cleared leaves the tag number;
        // for example, 0x30 becomes 0x10.
        return (byte)((byte)this.GetTagType() & 63);
    }

    /// <summary>
    /// Получает признак составного объекта.
    /// </summary>
    public bool IsConstructed()
    {
        return this.HasConstructedBit(this.tag);
    }

    /// <summary>
    /// Получает строковое значение объектного идентификатора.
    /// </summary>
    public string DecodeObjectIdentifier()
    {
        if (this.GetTagType() != Asn1Tag.ObjectIdentifier)
            throw new System.Exception(StringDecoder2.GetString(1581118031));

        int i = 0;

        // The first byte holds the first two arcs as 40*X+Y; for example, 0x2A becomes "1.2" when
        // the separator is a dot.
        int d1 = this.content[0] / 40;
        string s = d1.ToString() + StringDecoder2.GetString(1580704052) + ((int)(this.content[0] % 40)).ToString();

        for (i = 1; i < this.content.Length; i++)
        {
            try
            {
                ulong obj = 0;
                bool b = false;
                while (b == false)
                {
                    // Each arc is base-128, high bit set on every byte but the last; for example,
                    // 0x86 0x48 gives 6*128+72 = 840.
                    obj = obj << 7;
                    obj += (ulong)(this.content[i] & 127);
                    if ((this.content[i] & 128) == 0)
                        b = true;
                    else
                        i++;

                }
                s += StringDecoder2.GetString(1580704052) + obj.ToString();
            }
            catch
            {
                throw new System.Exception(StringDecoder2.GetString(1581118050));
            }
        }
        return s;
    }

    /// <summary>
    /// Получает Int соответствующий значению текущего объекта.
    /// </summary>
    public int ReadIntegerContent()
    {
        if (this.IsConstructed() == true)
            throw new System.Exception(StringDecoder2.GetString(1581117956));

        int value;
        int i;

        try
        {
            // The value is read big-endian with sign extension from the first byte, so 0xFF gives
            // -1, and more than four bytes overflow silently.
            for (value = (this.content.Length > 0 && (this.content[0] & 0x80) != 0) ? -1 : 0, i = 0; i < this.content.Length; i++)
                value = (value << 8) + this.content[i];
            return value;
        }
        catch
        {
            throw new System.Exception(StringDecoder2.GetString(1581117985));
        }
    }

    /// <summary>
    /// Заменяет экранированные последовательности на соответствующие символы.
    /// </summary>
    /// <param name="value">
    /// Обрабатываемый блок.
    /// </param>
    protected static byte[] UnescapeLiteral(byte[] value)
    {
        System.Collections.Generic.Dictionary<char, char> epch =
            new System.Collections.Generic.Dictionary<char, char>(10);
        epch['n'] = '\n';
        epch['r'] = '\r';
        epch['t'] = '\t';
        epch['f'] = '\f';
        epch['b'] = '\b';
        epch[')'] = ')';
        epch['('] = '(';
        epch['\\'] = '\\';
        epch['\r'] = '\0';

        System.Collections.Generic.List<byte> s = new System.Collections.Generic.List<byte>(value.Length);
        int i = 0;
        while (i < value.Length)
        {
            if (value[i] == '\\')
            {
                // A backslash in the last byte or before an unknown escape drops only the
                // backslash.
                if (i + 1 < value.Length && epch.ContainsKey((char)value[i + 1]))
                {
                    // A backslash before a carriage return is a line continuation, so both bytes
                    // are removed.
                    if (value[i + 1] != '\r')
                        s.Add((byte)epch[(char)value[i + 1]]);
                    i += 2;
                }
                else
                    i++;
            }
            else
            {
                s.Add(value[i]);
                i++;
            }
        }

        return s.ToArray();
    }

    /// <summary>
    /// Преобразует строку в массив байт.
    /// </summary>
    protected static byte[] StringToBytes(string str)
    {
        if (string.IsNullOrEmpty(str))
            return System.Array.Empty<byte>();

        int charIndex = 0;

        byte[] r = new byte[str.Length];
        foreach (char ch in str)
        {
            // Each character is cut to its low byte, so characters above 0xFF lose data.
            r[charIndex++] = (byte)ch;
        }

        return r;
    }

    /// <summary>
    /// Возвращает шестнадцатеричное представление элемента, дополненное нулями справа.
    /// </summary>
    /// <param name="digits">
    /// Минимальное кол-во цифр в результирующей строке.
    /// </param>
    public string GetHexPadded(int digits)
    {
        System.Text.StringBuilder s = new System.Text.StringBuilder(
            CryptoHelpers.BytesToHex(this.GetEncodedBytes()));

        // The padding zeros are added on the right, which changes the hex value instead of
        // widening it.
        while (s.Length < digits)
            s.Append('0');
        
        return s.ToString();
    }

    /// <summary>
    /// Считает длину полезной нагрузки для всех потомков этого объекта.
    /// </summary>
    private ulong GetChildrenSize()
    {
        // Нет данных, это составной объект, получить размер всех элементов...
        ulong ret = 0;

        for (int i = 0, count = this.children.Count; i < count; i++)
            ret += this.children[i].GetEncodedSize();

        return ret;
    } // method: GetChildrenSize

    /// <summary>
    /// Получает размер указанного значения в байтах.
    /// </summary>
    /// <param name="value">Значение, размер которого требуется определить.</param>
    /// <returns>Кол-во значащих байт в указанном значении.</returns>
    private int GetByteCount(ulong value)
    {
        // Counts bytes from the highest non-zero one; for example, 0x1234 gives 2, and zero gives
        // 0.
        int i = 8;
        for (; i > 0; i--)
            if (((value >> ((i - 1) * 8)) & 0xFF) != 0)
                break;
        return i;
    }

    private ulong ComputeLength()
    {
        if (this.content != null)
        {
            long dResult = this.content.Length;

            // для битовой строки учитывается байт числа неиспользуемых битов
            dResult += (this.GetTagType() == Asn1Tag.BitString) ? 1 : 0;
            // For a bit string the length includes the unused-bits byte, which is kept apart from
            // the content.
            return (ulong)dResult;
        }

        ulong size = this.GetChildrenSize();
        size += (this.GetTagType() == Asn1Tag.BitString) ? 1UL : 0UL;

        return size;
    } // method: ComputeLength

    /// <summary>
    /// Записывает длину в поток в кодировке ASN.1.
    /// </summary>
    /// <param name="output">Поток для записи.</param>
    /// <param name="value">Значение которое хотите записать.</param>
    private void WriteLength(System.IO.Stream output, ulong value)
    {
        if (value <= 0x7F)
        {
            output.WriteByte((byte)value);
            return;
        }

        // The long form writes 0x80 plus the byte count and then the bytes, highest first; for
        // example, 300 becomes 0x82 0x01 0x2C.
        output.WriteByte((byte)(this.GetByteCount(value) | 0x80));

        for (int i = this.GetByteCount(value); i > 0; i--)
            output.WriteByte((byte)((value >> ((i - 1) * 8)) & 0xFF));
    }
    
    /// <summary>
    /// Возвращает длину кода длины.
    /// </summary>
    /// <param name="length">Длина сообщения.</param>
    private ulong GetLengthSize(ulong length)
    {
        return (length <= 0x7F) ? 1 : (ulong)(1 + this.GetByteCount(length));
    }

    /// <summary>
    /// Выполняет запись объекта в поток.
    /// </summary>
    public bool WriteTo(
        System.IO.Stream streamToWrite)
    {
        bool flag = true;

        // Only one tag byte is written, so the size counts one byte for the tag.
        streamToWrite.WriteByte(this.tag);
        this.WriteLength(streamToWrite, this.GetLengthValue());
        if (this.GetTagType() == Asn1Tag.BitString)
            streamToWrite.WriteByte(this.unusedBits);

        if (this.GetChildCount() == 0)
        {
            if (this.content != null)
                streamToWrite.Write(this.content, 0, this.content.Length);
        }
        else
        {
            for (int i = 0; i < this.GetChildCount(); i++)
                flag = this[i].WriteTo(streamToWrite);
        }
        return flag;
    }

    /// <summary>
    /// Возвращает реальный номер тега, который соответствует кодированному виду.
    /// </summary>
    public int ReadLongTagNumber()
    {
        int realTag = this.GetTagByte() & 0x1F;
        if (realTag == 0x1F)
        {
            realTag = 0;
            using (System.IO.MemoryStream bI = new System.IO.MemoryStream(this.GetEncodedBytes()))
            {
                int current = bI.ReadByte();
                // The check and the loop read the first encoded byte, which is the tag byte
                // itself, not the bytes that follow it.
                if ((current & 0x7f) == 0)
                    throw new System.IO.IOException(StringDecoder2.GetString(1581118155));

                while (current >= 0 && (current & 0x80) != 0)
                {
                    realTag |= current & 0x7F;
                    realTag <<= 7;
                    current = bI.ReadByte();
                }

                if (current < 0)
                    throw new System.IO.EndOfStreamException(StringDecoder2.GetString(1581118192));

                realTag |= current & 0x7F;
            }
        }

        return realTag;
    }

    private Asn1Tag ToTagType(byte sourceType)
    {
        // Clearing bit 0x20 maps a constructed and a primitive form of one tag to the same value.
        return (Asn1Tag)(sourceType & ~32);
    }

    private bool HasConstructedBit(byte sourceType)
    {
        return (sourceType & 32) == 32;
    }

    /// <summary>
    /// Читает объект и дочерние элементы из массива данных.
    /// </summary>
    /// <returns>
    /// true - объект считан и инициализирован, иначе - false.
    /// </returns>
    public bool Load(byte[] data)
    {
        System.IO.MemoryStream stream = new System.IO.MemoryStream(data);
        bool rValue = this.Load(stream);
        stream.Dispose();
        return rValue;
    }

    /// <summary>
    /// Читает объект и дочерние элементы из потока.
    /// </summary>
    /// <returns>
    /// true - объект считан и инициализирован, иначе - false.
    /// </returns>
    public bool Load(System.IO.Stream fileStream)
    {
        long start = fileStream.Position;
        byte tagByte = (byte)fileStream.ReadByte();
        Asn1Tag type = this.ToTagType(tagByte);
        // The position is rewound because the readers parse the tag byte again themselves.
        fileStream.Position = start;

        try
        {
            // Sequence and set are read as constructed even when the tag lacks the constructed
            // bit.
            if (this.HasConstructedBit(tagByte) || type == Asn1Tag.Sequence || type == Asn1Tag.Set)
                this.ReadConstructedContent(fileStream);
            else
                this.ReadPrimitiveContent(fileStream);

            return true;
        }
        catch (System.Exception)
        {
        }

        return false;
    }

    /// <summary>
    /// Читает длину в кодировке ASN.1.
    /// </summary>
    /// <param name="buffer">Поток значения.</param>
    private long ReadLength(System.IO.Stream buffer)
    {
        long ret;
        int data = buffer.ReadByte();
        if (data < 0)
            throw new System.IO.EndOfStreamException();

        if ((data & 0x80) == 0)
            ret = data;
        else
        {
            long length = data & 0x7f;
            // The long form may use at most eight length bytes; any more would not fit in a long.
            if (length > sizeof(long))
                throw new System.Exception(StringDecoder2.GetString(1581118098));

            ret = 0;

            while (length-- > 0)
            {
                data = buffer.ReadByte();
                if (data < 0)
                    throw new System.IO.EndOfStreamException();

                ret = ret << 8 | (long)data;
            }

            // A length whose top bit is set turns negative after shifting and is rejected.
            if (ret < 0)
                throw new System.Exception(StringDecoder2.GetString(1581118098));
        }
        return ret;
    }
    
    /// <summary>
    /// Читает тег и длину элемента из указанного потока и проверяет,
    /// что в потоке достаточно данных.
    /// </summary>
    /// <param name="data">
    /// Поток данных.
    /// </param>
    /// <param name="readLastByte">
    /// Учитывать заголовок при проверке длины.
    /// </param>
    private long ReadHeader(System.IO.Stream data, bool readLastByte)
    {
        // The remaining byte count is taken before the tag is read, so it includes the header.
        long startPayLoad = data.Length - data.Position;

        this.tag = (byte)data.ReadByte();

        long headerPos = data.Position;
        int lengthByte = data.ReadByte();
        data.Position = headerPos;
        long length = this.ReadLength(data);

        // Only a top-level element records the indefinite form (0x80) as indefinite; nested
        // elements take the root's flag.
        if (this.parent == null)
            this.indefiniteLength = (length == 0 && lengthByte == 0x80);

        if (length == 0)
            return 0;

        long endOfHeader = data.Position;
        if (length < 0
            ||
            (readLastByte && startPayLoad - 1 - (endOfHeader - headerPos) < length)
            ||
            (!readLastByte && startPayLoad < length))
        {
            throw new System.Exception(StringDecoder2.GetString(1581118098));
        }

        return length;
    }

    /// <summary>
    /// Выполняет заполнение полезной нагрузки из указанного потока данных.
    /// Только для простых типов.
    /// </summary>
    /// <param name="data">Поток данных.</param>
    protected void ReadPrimitiveContent(System.IO.Stream data)
    {
        long length = this.ReadHeader(data, readLastByte: true);

        if (this.GetTagType() == Asn1Tag.BitString)
        {
            if (length < 1)
                throw new System.Exception(StringDecoder2.GetString(1581118098));

            this.unusedBits = (byte)data.ReadByte();
            this.content = new byte[length - 1];
            // A short read leaves zeros at the end of the content.
            data.Read(this.content, 0, (int)(length - 1));
            return;
        }

        this.content = new byte[length];
        data.Read(this.content, 0, (int)length);
    }

    /// <summary>
    /// Регистрирует указанный объект в качестве дочернего без выполнения
    /// проверки его корректности и наличия.
    /// </summary>
    /// <param name="child">Дочерний объект.</param>
    public void AddChild(AsnElement child)
    {
        if (child != null)
            this.children.Add(child);
        this.cachedLength = null;
    }

    /// <summary>
    /// Выполняет заполнение полезной нагрузки из указанного потока данных.
    /// Только для составных типов.
    /// </summary>
    /// <param name="data">Поток данных.</param>
    protected void ReadConstructedContent(System.IO.Stream data)
    {
        long length = this.ReadHeader(data, readLastByte: false);

        if (this.GetTagType() == Asn1Tag.BitString)
        {
            this.unusedBits = (byte)data.ReadByte();
            length--;
        }

        if (length < 0)
            throw new System.Exception(StringDecoder2.GetString(1581118098));

        // An empty sequence is accepted only when the whole stream is those two header bytes.
        if (length == 0 && this.GetTagType() == Asn1Tag.Sequence && data.Length == 2)
        {
            return; // empty sequence, skip
        }

        System.IO.Stream buffer;
        int currentByte;
        if (length > 0)
        {
            // A definite-length body is copied into its own buffer so that children cannot read
            // past it.
            buffer = new System.IO.MemoryStream((int)length);
            byte[] buf = new byte[length];
            data.Read(buf, 0, (int)length);
            buffer.Write(buf, 0, buf.Length);
            buffer.Position = 0;

            while (buffer.Position < buffer.Length)
            {
                AsnElement child = new AsnElement();

                child.parent = this;
                if (child.Load(buffer) == false)
                    throw new System.Exception(StringDecoder2.GetString(1581120841));

                this.AddChild(child);
            }

            return;
        }
        else if (this.IsIndefiniteRoot())
        {
            AsnElement child;
            bool flagEndLoop = false;
            currentByte = 0;
            while (!flagEndLoop)
            {
                child = new AsnElement();
                child.parent = this;
                if (child.Load(data))
                {
                    currentByte = data.ReadByte();
                    if (currentByte == -1)
                        throw new System.IO.EndOfStreamException();

                    // Two zero bytes mark the end of content; otherwise the peeked bytes are
                    // pushed back for the next child.
                    if (currentByte == 0)
                    {
                        currentByte = data.ReadByte();
                        // The end of the stream right after one zero byte also ends the loop.
                        if (currentByte == 0 || currentByte == -1)
                            flagEndLoop = true;
                        else
                            data.Position -= 2;
                    }
                    else
                        data.Position -= 1;
                }
                else
                    throw new System.Exception(StringDecoder2.GetString(1581120841));

                this.AddChild(child);
            }
        }
    }

    /// <summary>
    /// Возвращает признак неопределенной длины корневого элемента.
    /// </summary>
    private bool IsIndefiniteRoot()
    {
        if (this.parent != null)
        {
            // The indefinite flag is read from the topmost element, since only it records the
            // flag.
            return this.GetRoot(this.parent).indefiniteLength;
        }

        return this.indefiniteLength;
    }

    /// <summary>
    /// Возвращает корневой элемент для указанного элемента.
    /// </summary>
    private AsnElement GetRoot(AsnElement owner)
    {
        if (owner.parent != null)
        {
            return this.GetRoot(owner.parent);
        }

        return owner;
    }

    /// <summary>
    /// Производит инициализацию полей экземпляра объекта.
    /// </summary>
    private void Initialize()
    {
        this.children = new System.Collections.Generic.List<AsnElement>();

        this.content = null;
        this.unusedBits = 0;
        this.parent = null;
        this.indefiniteLength = false;
    }

    /// <summary>
    /// Возвращает новый объект из заданной строки.
    /// </summary>
    public static AsnElement ParseFromString(string value)
    {
        AsnElement r = new AsnElement();
        try
        {
            if (r.Load(AsnElement.StringToBytes(value)))
                return r;
        }
        catch (System.Exception)
        {
        }

        // Bad input returns null rather than a partly filled element.
        return null;
    }
} // class: AsnElement
