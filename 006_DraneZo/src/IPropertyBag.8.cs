/// <summary>
/// Checks whether a string key is present and stores an object value under a key.
/// </summary>
internal interface IPropertyBag
    {
        bool HasKey(string key);

        void SetValue(string key, object value);
    }
