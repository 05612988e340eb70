/*
 * Holds formatting settings as a dictionary from FormatKey to PropertyValue3. One constructor
 * fills it from a SettingsRecord2 with six fixed keys, adding a Version entry only when the record
 * has a layer child that itself holds a version setting. The other constructor copies another
 * map's entries. Callers read values through the indexer, GetOrDefault or the typed ReadValue
 * overloads, and change them with Set and Remove.
 */
#nullable disable
using System;

internal sealed class SettingsMap
{
    private readonly System.Collections.Generic.Dictionary<FormatKey, PropertyValue3> values;

    /// <summary>
    /// Uses the dictionary indexer directly, so a missing key throws KeyNotFoundException; use
    /// Contains or GetOrDefault when the key may be absent.
    /// </summary>
    internal PropertyValue3 this[FormatKey key]
    {
        get
        {
            return 
            values[key];
        }
    }

    internal SettingsMap(SettingsRecord2 record)
    {
        values = new System.Collections.Generic.Dictionary<FormatKey, PropertyValue3>();
        // A null record leaves the map empty rather than failing.
        if (record != null)
        {
            Set(FormatKey.Text, record.GetStringSetting());
            Set(FormatKey.Size, record.GetFloatSetting());
            Set(FormatKey.Mode, record.GetModeSetting());
            Set(FormatKey.PageCount, record.GetPageCountSetting());
            Set(FormatKey.Columns, record.GetColumnSetting());
            Set(FormatKey.Kind, record.GetKindSetting());
            LayerElement layer = record.GetChildren().gfqp(LayerElement.GetTypeName()) as LayerElement;
            if (layer != null)
            {
                VersionSetting version = layer.GetChildren().gfqp(VersionSetting.DefaultName()) as VersionSetting;
                if (version != null)
                {
                    Set(FormatKey.Version, version.ReadVersion());
                }
            }
        }
    }

    /// <summary>
    /// A null source gives an empty map. Otherwise the entries are copied into a new dictionary, so
    /// later Set or Remove calls on either map do not change the other's keys.
    /// </summary>
    internal SettingsMap(SettingsMap other)
    {
        if (other != null)
        {
            values = new System.Collections.Generic.Dictionary<FormatKey, PropertyValue3>(other.values);
        }
        else
        {
            values = new System.Collections.Generic.Dictionary<FormatKey, PropertyValue3>();
        }
    }

    /// <summary>
    /// Adds or overwrites, so setting an existing key replaces its value.
    /// </summary>
    internal void Set(FormatKey key, PropertyValue3 value)
    {
        values[key] = value;
    }

    internal bool Contains(FormatKey key)
    {
        return 
            values.ContainsKey(key);
    }

    public PropertyValue3 GetOrDefault(FormatKey key, PropertyValue3 defaultValue)
    {
        return values.TryGetValue(key, out var value) ? value : defaultValue;
    }

    internal int GetCount()
    {
        return 
            values.Count;
    }

    internal void Remove(FormatKey key)
    {
        if (!Contains(key))
        {
            throw new ArgumentException(StringDecoder2.GetString(1580670703));
        }
        values.Remove(key);
    }

    internal System.Collections.Generic.IEnumerable<FormatKey> GetKeys()
    {
        return 
            values.Keys;
    }

    /// <summary>
    /// Each ReadValue overload leaves the caller's variable unchanged when the key is absent, so
    /// the variable should hold the default beforehand. When the key is present, the value goes
    /// through the explicit conversion to the requested type.
    /// </summary>
    internal void ReadValue(FormatKey key, ref string value)
    {
        if (values.ContainsKey(key))
        {
            value = (string)values[key];
        }
    }

    internal void ReadValue(FormatKey key, ref float value)
    {
        if (values.ContainsKey(key))
        {
            value = (float)values[key];
        }
    }

    internal void ReadValue(FormatKey key, ref int value)
    {
        if (values.ContainsKey(key))
        {
            value = (int)values[key];
        }
    }

    internal void ReadValue(FormatKey key, ref bool value)
    {
        if (values.ContainsKey(key))
        {
            value = (bool)values[key];
        }
    }

    internal void ReadValue(FormatKey key, ref EnumNameParser.TextAlignment value)
    {
        if (values.ContainsKey(key))
        {
            value = (EnumNameParser.TextAlignment)values[key];
        }
    }

    internal void ReadValue(FormatKey key, ref EnumNameParser.VerticalAlignment2 value)
    {
        if (values.ContainsKey(key))
        {
            value = (EnumNameParser.VerticalAlignment2)values[key];
        }
    }
}
