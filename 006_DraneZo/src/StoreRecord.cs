/// <summary>
/// Holds a record's name, timestamp, length and a Settings2 object behind plain get and set pairs
/// that store values without any checks. The constructor creates a new Settings2, so GetSettings
/// returns that object until SetSettings replaces it. Name starts null, and timestamp and length
/// start at zero.
/// </summary>
internal sealed class StoreRecord
{
    private string name;
    private long timestamp;
    private Settings2 settings;
    private long length;
    
    public StoreRecord()
    {
        this.settings = new Settings2();
    }
    
    public long GetTimestamp()
    {
        return this.timestamp;
    }
    
    public void SetTimestamp(long value)
    {
        this.timestamp = value;
    }
    
    public string GetName()
    {
        return this.name;
    }
    
    public void SetName(string value)
    {
        this.name = value;
    }
    
    public Settings2 GetSettings()
    {
        return this.settings;
    }
    
    public void SetSettings(Settings2 value)
    {
        this.settings = value;
    }
    
    public long GetLength()
    {
        return this.length;
    }
    
    public void SetLength(long value)
    {
        this.length = value;
    }
}
