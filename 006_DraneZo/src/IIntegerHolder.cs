/// <summary>
/// Holds one int; note that SetValue returns an int rather than void.
/// </summary>
internal interface IIntegerHolder
{
        int GetValue();

        int SetValue(int value);
    }
