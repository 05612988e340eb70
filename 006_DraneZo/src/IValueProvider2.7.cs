internal interface IValueProvider2
{
    /// <summary>
    /// Four typed getters for int, double, float and string. None takes arguments.
    /// </summary>
    int GetInt();

    double GetDouble();

    float GetFloat();

    string GetString();
}
