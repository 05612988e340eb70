/*
 * Exposes seventeen setting-name strings and a list of setting names as static read-only fields;
 * being readonly, each can be assigned only while the type itself is initialized.
 */
using System.Collections.Generic;

internal static class ConfigKeys
{
	public static readonly string SettingName01;

	public static readonly string SettingName02;

	public static readonly string SettingName03;

	public static readonly string SettingName04;

	public static readonly string SettingName05;

	public static readonly string SettingName06;

	public static readonly string SettingName07;

	public static readonly string SettingName08;

	public static readonly string SettingName09;

	public static readonly string SettingName10;

	public static readonly string SettingName11;

	public static readonly string SettingName12;

	public static readonly string SettingName13;

	public static readonly string SettingName14;

	public static readonly string SettingName15;

	public static readonly string SettingName16;

	public static readonly string SettingName17;

	/// <summary>
	/// Readonly fixes only the list reference; whether entries can be added through IList depends
	/// on the instance assigned.
	/// </summary>
	public static readonly IList<string> SettingNames;
}
