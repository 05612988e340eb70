using System;
using System.Text;
using System.Web;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.Security.Cryptography;

[Serializable()]
internal sealed class SerializableTypeHandler : OperatorSet
{
    private bool initialized = false;
    public SerializableTypeHandler() : base()
    {
        if (!initialized)
        {
            this.InitializeAllowedTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// Serialization constructor: reads nothing from info, and allowedTypes is left unset because
    /// InitializeAllowedTypes is not called here.
    /// </summary>
    public SerializableTypeHandler(System.Runtime.Serialization.SerializationInfo info,
           System.Runtime.Serialization.StreamingContext context) : base()
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581231980);
    }

    private void InitializeAllowedTypes()
    {
        allowedTypes = new Type[] { typeof(NumericValue3) };
    }

    /// <summary>
    /// Sets a scope entry to null before SetGray and always reports success.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        context.GetCurrentScope().__n5d1912db423989bfbd658163(StringDecoder2.GetString(1580633118), null);

        this.SetGray(context);

        return true;
    }
}
