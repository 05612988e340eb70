internal sealed class DataRecord : ScriptStep
{
    public double Ratio;
    public double Scale;
    public short Width;
    public short Height;
    public long Offset;
    public long Start;
    public long Stamp;
    public long Size;
    public long Checksum;
    public int[] Values;

    public override string GetName()
    {
        return StringDecoder2.GetString(1580594276);
    }

    public override void Perform()
    {
        Ratio = BinaryReader2.ReadDouble();
        Scale = BinaryReader2.ReadDouble();
        Width = BinaryReader2.ReadInt16();
        Height = BinaryReader2.ReadInt16();
        Offset = BinaryReader2.ReadInt64();
        Start = BinaryReader2.ReadInt64();
        Stamp = BinaryReader2.ReadInt64();
        Size = BinaryReader2.ReadInt64();
        Checksum = BinaryReader2.ReadInt64();
        bool a = Ratio == 2d;
        if (a)
        {
            Values = BinaryReader2.ReadInt32Array(BinaryReader2.ReadInt32());
        }
        else
        {
            bool b = Ratio == 2.5;
            if (b)
            {
                System.Console.Error.WriteLine(StringDecoder2.GetString(1580230124));
            }
        }
    }

    public override string ToString()
    {
        string a = base.ToString() + StringDecoder2.GetString(1580230018) + Ratio.ToString() + StringDecoder2.GetString(1580230034) + Scale.ToString() + StringDecoder2.GetString(1580230077) + Width.ToString() + StringDecoder2.GetString(1580230067) + Height.ToString() + StringDecoder2.GetString(1580229699) + Offset.ToString();
        bool c = Values != null;
        if (c)
        {
            a = a + StringDecoder2.GetString(1580229715) + Values.Length.ToString() + StringDecoder2.GetString(1580211102);
            for (int b = 0; b < Values.Length; b++)
            {
                bool d = (b & 15) == 0;
                if (d)
                {
                    a += StringDecoder2.GetString(1580264646);
                }

                a = a + Values[b].ToString() + StringDecoder2.GetString(1580706615);
            }

            a += StringDecoder2.GetString(1580211090);
        }

        string f = a;
        return f;
    }
}
