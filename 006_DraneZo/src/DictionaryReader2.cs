using System.Collections.Generic;

/// <summary>
/// Returns the stored value only when its runtime type is exactly T. Missing keys, null values and
/// subclasses all yield default(T).
/// </summary>
internal static class DictionaryReader2
{
    public static T GetValue<T>(Dictionary<string, object> jsonData, string jsonKey) {
        if (jsonData.ContainsKey(jsonKey) && jsonData[jsonKey] != null && jsonData[jsonKey].GetType() == typeof(T))
        {
            return (T)jsonData[jsonKey];
        }

        return default (T);
    }
}
