/*
 * Name and number pair built either by splitting a two-part, space-separated string or from the
 * two values directly. Only the second constructor requires the name to map to a nonzero character
 * code.
 */
using System;

sealed class TableEntry
{
    private string name;
    private int number;
    
    public TableEntry(String text)
    {
        // "A 65" gives name A and number 65; "A  65" with two spaces splits into three parts and
        // throws.
        String[] parts = text.Split(' ');
        if (parts.Length != 2)
            throw new ArgumentException(String.Format(StringDecoder2.GetString(1581172563), text));
        SetName(parts[0]);
        SetNumber(Int32.Parse(parts[1]));
    }
    
    public TableEntry(string name, int number)
    {
        SetName(name);
        // Runs after SetName because GetCharCode reads the stored name; the string constructor
        // makes no such check.
        if (GetCharCode() == 0)
            throw new ArgumentException(StringDecoder2.GetString(1581172493));
        SetNumber(number);
    }
    
    public string GetName()
    {
        return name;
    }
    
    void SetName(string value)
    {
        name = value;
    }
    
    public int GetNumber()
    {
        return number;
    }
    
    void SetNumber(int value)
    {
        number = value;
    }
    
    public int GetCharCode()
    {
        char code = CharacterMapper3.ReadCharLocked(GetName());
        return code;
    }
}
