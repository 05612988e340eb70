/*
 * Holds the settings for an export as paired getter and setter methods over mutable fields,
 * starting with a default format and every other field at its default. ResolveVersionCode turns
 * the stored version into a parse mode, so the version must be set to a non-zero value before it
 * is called.
 */
using System;

internal sealed class ExportOptions {
    private float version;
    private string title;
    private string subtitle;
    private ElementSource format;
    private string language;
    private ExportOptions2 margins;
    private StyleSelectorGroups styles;
    private ElementInfo fonts;
    private ItemHolder resources;
    internal ExportOptions() {
        Format(default(ElementSource));
    }
    internal float Version() {
        return version;
    }
    internal void Version(float value) {
        version = value;
    }
    /// <summary>
    /// Zero means unset and throws, and anything above 3.2 throws as unsupported; from 2 up to 3.2
    /// is Current, and everything else, including negatives and values below 2, is Legacy. Example:
    /// 1.5 gives Legacy, 3.0 gives Current and 4.0 throws.
    /// </summary>
    internal ParseMode ResolveVersionCode() {
        if (Math.Abs(Version()) < float.Epsilon) {
            throw new FormatException("The version is not specified.");
        }
        if (Version() > 3.2) {
            throw new FormatException(string.Format("Version {0} is not supported.", Version()));
        }
        if (Version() >= 2f && Version() <= 3.2) {
            return ParseMode.Current;
        }
        return ParseMode.Legacy;
    }
    internal string Title() {
        return title;
    }
    internal void Title(string value) {
        title = value;
    }
    internal string Subtitle() {
        return subtitle;
    }
    internal void Subtitle(string value) {
        subtitle = value;
    }
    internal ElementSource Format() {
        return format;
    }
    internal void Format(ElementSource value) {
        format = value;
    }
    internal string Language() {
        return language;
    }
    internal void Language(string value) {
        language = value;
    }
    internal ExportOptions2 Margins() {
        return margins;
    }
    internal void Margins(ExportOptions2 value) {
        margins = value;
    }
    internal StyleSelectorGroups Styles() {
        return styles;
    }
    internal void Styles(StyleSelectorGroups value) {
        styles = value;
    }
    internal ElementInfo Fonts() {
        return fonts;
    }
    internal void Fonts(ElementInfo value) {
        fonts = value;
    }
    internal ItemHolder Resources() {
        return resources;
    }
    internal void Resources(ItemHolder value) {
        resources = value;
    }
}
