using System;
using System.Data;
internal sealed class ItemSpec
{
    private string code;
    private int width;
    private int height;
    private int depth;
    private int weight;
    public ItemSpec(string code, int width, int height, int depth, int weight)
    {
        this.SetCode(code);
        this.SetWidth(width);
        this.SetHeight(height);
        this.SetDepth(depth);
        this.SetWeight(weight);
    }
    /// <summary>
    /// Expects at least five space-separated fields: a code, then four integers. A placeholder
    /// field keeps that value at 0. A field that is not a number makes int.Parse throw. Fields
    /// after the fifth are ignored.
    /// </summary>
    public ItemSpec(string spec)
    {
        // Splitting on single spaces means doubled spaces create empty fields that shift positions
        // or fail to parse.
        string[] parts = spec.Split(new char[]
        {
            ' '
        });
        if (parts.Length < 5)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581131703));
        }
        this.SetCode(parts[0]);
        if (parts[1] != StringDecoder2.GetString(1580637853))
        {
            this.SetWidth(int.Parse(parts[1]));
        }
        if (parts[2] != StringDecoder2.GetString(1580637853))
        {
            this.SetHeight(int.Parse(parts[2]));
        }
        if (parts[3] != StringDecoder2.GetString(1580637853))
        {
            this.SetDepth(int.Parse(parts[3]));
        }
        if (parts[4] != StringDecoder2.GetString(1580637853))
        {
            this.SetWeight(int.Parse(parts[4]));
        }
    }
    public string GetCode()
    {
        return this.code;
    }
    private void SetCode(string value)
    {
        this.code = value;
    }
    public int GetWidth()
    {
        return this.width;
    }
    private void SetWidth(int value)
    {
        this.width = value;
    }
    public int GetHeight()
    {
        return this.height;
    }
    private void SetHeight(int value)
    {
        this.height = value;
    }
    public int GetDepth()
    {
        return this.depth;
    }
    private void SetDepth(int value)
    {
        this.depth = value;
    }
    public int GetWeight()
    {
        return this.weight;
    }
    private void SetWeight(int value)
    {
        this.weight = value;
    }
    /// <summary>
    /// Derives the character from the code string, not from a stored field.
    /// </summary>
    public int GetFirstChar()
    {
        return CharacterMapper3.ReadCharLocked(this.GetCode());
    }
}
