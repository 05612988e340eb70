using System;
using System.Text;
using System.Web;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.Security.Cryptography;

[Serializable()]
internal sealed class SerializableFlag : ConformanceLevelBase, System.Runtime.Serialization.ISerializable
{

    protected internal bool Enabled;

    public SerializableFlag(bool enabled) : base(StringDecoder2.GetString(1580226420), true)
    {
        this.Enabled = enabled;
    }

    public SerializableFlag(bool enabled, int level) : base(StringDecoder2.GetString(1580226420), level, true)
    {
        this.Enabled = enabled;
    }

    /// <summary>
    /// Restores Enabled and CurrentLevel under the same keys GetObjectData writes; the two must
    /// stay in step.
    /// </summary>
    public SerializableFlag(System.Runtime.Serialization.SerializationInfo info,

           System.Runtime.Serialization.StreamingContext context) : base(StringDecoder2.GetString(1580226420), true)
    {
        this.Enabled = (bool)info.GetValue(StringDecoder2.GetString(1580704460), typeof(bool));

        CurrentLevel = (int)info.GetValue(StringDecoder2.GetString(1580226314), typeof(int));
    }

    public override bool Process(ExecutionContext context)
    {
        context.__n72e6ed4ee229fc2652542484(this);

        return true;
    }

    public override string GetDescription()
    {
        return StringDecoder2.GetString(1580226329);
    }

    public bool GetEnabled()
    {
        return this.Enabled;
    }

    public void SetEnabled(bool enabled)
    {
        this.Enabled = enabled;
    }

    /// <summary>
    /// The clone copies Enabled and label but not CurrentLevel, which falls back to the default of
    /// the one-argument constructor.
    /// </summary>
    public override object Clone()
    {
        SerializableFlag flag = new SerializableFlag(this.Enabled);

        flag.SetLabel(label);

        return flag;
    }

    public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        info.AddValue(StringDecoder2.GetString(1580704460), this.Enabled, typeof(bool));
        info.AddValue(StringDecoder2.GetString(1580226314), this.CurrentLevel, typeof(int));
    }

    /// <summary>
    /// Depends only on Enabled, matching Equals, which compares Enabled alone and ignores the
    /// level.
    /// </summary>
    public override int GetHashCode()
    {
        int res = this.Enabled ? 1231 : 1237;

        return res;
    }

    public override bool Equals(object obj)
    {
        bool res;

        if (obj is SerializableFlag)
        {
            res = this.Enabled == ((SerializableFlag)obj).GetEnabled();
        }
        else
        {
            res = false;
        }

        return res;
    }

    public override string GetSummary()
    {
        return this.ToString();
    }

    public override string ToString()
    {
        string res = this.Enabled ? StringDecoder2.GetString(1580669102) : StringDecoder2.GetString(1580717535);

        return res;
    }
}
