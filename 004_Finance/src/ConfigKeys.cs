/*
 * Defines thirteen key names and answers two membership questions about them: whether a name is
 * allowed and whether it is read-only. Every read-only key is also allowed, Key7 is allowed but
 * not read-only, and the other six keys are in neither list.
 */
using System;

internal class ConfigKeys
{
    public static readonly string Key1 = uo.fmp(1901464299);
    public static readonly string Key2 = uo.fmp(1901464212);
    public static readonly string Key3 = uo.fmp(1901464192);
    public static readonly string Key4 = uo.fmp(1901464202);
    public static readonly string Key5 = uo.fmp(1901583906);
    public static readonly string Key6 = uo.fmp(1901464253);
    public static readonly string Key7 = uo.fmp(1901464232);
    public static readonly string Key8 = uo.fmp(1901464149);
    public static readonly string Key9 = uo.fmp(1901464156);
    public static readonly string Key10 = uo.fmp(1901464134);
    public static readonly string Key11 = uo.fmp(1901464181);
    public static readonly string Key12 = uo.fmp(1901464191);
    public static readonly string Key13 = uo.fmp(1901581760);
    private static readonly string[] allowedKeys = new string[7]
    {
  ConfigKeys.Key1,
  ConfigKeys.Key2,
  ConfigKeys.Key3,
  ConfigKeys.Key7,
  ConfigKeys.Key8,
  ConfigKeys.Key9,
  ConfigKeys.Key12
    };
    /// <summary>
    /// Every entry here is also in allowedKeys.
    /// </summary>
    private static readonly string[] readOnlyKeys = new string[6]
    {
  ConfigKeys.Key1,
  ConfigKeys.Key2,
  ConfigKeys.Key3,
  ConfigKeys.Key8,
  ConfigKeys.Key9,
  ConfigKeys.Key12
    };

    public ConfigKeys()
    {
    }

    public static bool IsAllowedKey(string name)
    {
        // Matching is ordinal, so a name that differs from a listed key only in case is rejected.
        return StringUtil.ContainsEqual(ConfigKeys.allowedKeys, name, StringComparison.Ordinal);
    }

    public static bool IsReadOnlyKey(string name)
    {
        return StringUtil.ContainsEqual(ConfigKeys.readOnlyKeys, name, StringComparison.Ordinal);
    }
}
