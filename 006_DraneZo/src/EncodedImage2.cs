/*
 * Abstract holder for a text value, a SizeF size and three independent flags, each read and
 * written through its own getter and setter with no checks.
 */
using System.Drawing;

abstract class EncodedImage2
{
    /// <summary>
    /// Internal, so only types in this assembly can derive from it.
    /// </summary>
    internal EncodedImage2()
    {
    }
    
    internal string GetText()
    {
        return text;
    }
    
    internal void SetText(string value)
    {
        text = value;
    }
    
    internal SizeF GetSize()
    {
        return size;
    }
    
    internal void SetSize(SizeF value)
    {
        size = value;
    }
    
    public bool GetFirstFlag()
    {
        return firstFlag;
    }
    
    public void SetFirstFlag(bool value)
    {
        firstFlag = value;
    }
    
    public bool GetSecondFlag()
    {
        return secondFlag;
    }
    
    public void SetSecondFlag(bool value)
    {
        secondFlag = value;
    }
    
    public bool GetThirdFlag()
    {
        return thirdFlag;
    }
    
    public void SetThirdFlag(bool value)
    {
        thirdFlag = value;
    }
    /// <summary>
    /// Stays null until SetText is called.
    /// </summary>
    string text;
    SizeF size;
    /// <summary>
    /// All three flags start false.
    /// </summary>
    bool firstFlag = false;
    bool secondFlag = false;
    bool thirdFlag = false;
}
