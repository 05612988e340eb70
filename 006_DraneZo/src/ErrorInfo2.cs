/*
 * Carries one error's message, category and numeric code, set in the constructor and read back
 * through getters, and keeps static tables from codes to message text. The static constructor
 * fills the main table with twelve codes, which TryGetMessage and GetMessagesByCode expose.
 */
using System.Collections.Generic;

internal sealed class ErrorInfo2
{
    private string message;

    private TokenKind3 category;

    private int code;

    // object that will be used to synchronized access to the Object
    private static object syncRoot;

    /// <summary>
    /// Keys are sparse codes between 6 and 123, as filled in the static constructor.
    /// </summary>
    private static Dictionary<int, string> messages;


    private static Dictionary<int, string> secondaryMessages;

    static ErrorInfo2()
    {
        // instantiate the synchronization object
        syncRoot = new object();

        messages = new Dictionary<int, string>();
        secondaryMessages = new Dictionary<int, string>();

        if (secondaryMessages.Count > 0)
        {
            // don't need to lock->create->unlock cycle, if collection was already filled
            return;
        }

        lock (syncRoot)
        {
            if (secondaryMessages.Count > 0)
            {
                return;
            }

            // Dictionary.Add throws on a repeated key, so each code can be added only once.
            messages.Add(6, StringDecoder2.GetString(1579581635));
            messages.Add(11, StringDecoder2.GetString(1579586240));
            messages.Add(12, StringDecoder2.GetString(1579581489));
            messages.Add(14, StringDecoder2.GetString(1579586257));
            messages.Add(15, StringDecoder2.GetString(1579586274));
            messages.Add(17, StringDecoder2.GetString(1579586189));
            messages.Add(31, StringDecoder2.GetString(1579586207));
            messages.Add(33, StringDecoder2.GetString(1579586219));
            messages.Add(38, StringDecoder2.GetString(1579586224));
            messages.Add(121, StringDecoder2.GetString(1579582332));
            messages.Add(122, StringDecoder2.GetString(1579582317));
            messages.Add(123, StringDecoder2.GetString(1579582265));
        }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    internal ErrorInfo2(string glyphName, TokenKind3 alternativeChar, int index)
    {
        // glyphName becomes the message, alternativeChar the category and index the code, stored
        // without checks.
        this.message = glyphName;
        this.category = alternativeChar;
        this.code = index;
    }

    internal string GetMessage()
    {
        var result = message;
        return result;
    }

    internal TokenKind3 GetCategory()
    {
        var result = category;
        return result;
    }

    internal int GetCode()
    {
        var result = code;
        return result;
    }

    /// <summary>
    /// Returns dictionary which contain associated pair
    /// </summary>
    /// <returns></returns>
    internal static Dictionary<int, string> GetMessagesByCode()
    {
        // The shared dictionary itself is returned, so any change a caller makes is seen by
        // TryGetMessage.
        Dictionary<int, string> retVal = messages;
        return retVal;
    }

    internal static bool TryGetMessage(int charByte, out string charKey)
    {
        // For an unknown code, such as 7, this returns false and charKey is null.
        return (messages.TryGetValue(charByte, out charKey) ? true : false);
    }

    internal static bool TryGetSecondaryMessage(int charByte, out string charKey)
    {
        return (secondaryMessages.TryGetValue(charByte, out charKey) ? true : false);
    }
}
