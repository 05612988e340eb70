/// <summary>
/// Writes named values through SectionWriter5's Write. The localized variants pass the string
/// through Context.GetOrAddEntry and write what that returns; the int, handle, string and array
/// writers write the value directly. The object, string and array writers all use the same decoded
/// name.
/// </summary>
internal sealed class TextWriterBase2 : SectionWriter5 {
    
    public void WriteLocalizedName(string value)
    {
        this.Write(StringDecoder2.GetString(1580231978), this.Context.GetOrAddEntry(value));
    }
    
    public void WriteLocalizedValue(string value)
    {
        this.Write(StringDecoder2.GetString(1580231998), this.Context.GetOrAddEntry(value));
    }
    
    public void WriteIntValue(int value)
    {
        this.Write(StringDecoder2.GetString(1580219903), value);
    }
    
    public void WriteObjectValue(Handle value)
    {
        this.Write(StringDecoder2.GetString(1580231987), value);
    }
    
    public void WriteStringValue(string value)
    {
        this.Write(StringDecoder2.GetString(1580231987), value);
    }
    
    /// <summary>
    /// Arrays go through WriteList rather than Write.
    /// </summary>
    public void WriteArrayValues(object[] values)
    {
        this.WriteList(StringDecoder2.GetString(1580231987), values);
    }
    
    public void WriteLocalizedLabel(string value)
    {
        this.Write(StringDecoder2.GetString(1580727373), this.Context.GetOrAddEntry(value));
    }
    
    public void WriteLocalizedTitle(string value)
    {
        this.Write(StringDecoder2.GetString(1580232132), this.Context.GetOrAddEntry(value));
    }
}
