/*
 * Declares a mutable settings holder for documents: name parsing and resolution with fallbacks,
 * base-path handling, boolean switches for strictness, compression, caching and tagging, listener
 * registration and a timestamp. Most settings come as get and set pairs, though SetEmbedFonts,
 * SetOptimize and SetLinearize have no matching getter here.
 */
using System;
using System.Collections.Generic;
using DraneZo;

internal interface IDocumentSettings2
{
    /// <summary>
    /// The text is passed by ref, so an implementation may advance or rewrite the caller's string
    /// while parsing names from it.
    /// </summary>
    List<string> ParseNames(ref string text, rcr.rcs mode);

    void SetNames(List<string> names);

    string Resolve(string name, string fallback);

    void Reset();

    void Register(string name, vxc value);

    string GetValue(string key, string fallback);

    string GetPath(string name, string basePath);

    string GetBasePath();

    void SetBasePath(string path);

    txo GetOptions();

    void SetOptions(txo options);

    bool IsStrict();

    void SetStrict(bool value);

    void SetEmbedFonts(bool value);

    bool IsCompressed();

    void SetCompressed(bool value);

    void SetOptimize(bool value);

    void SetLinearize(bool value);

    void SetHandler(fhb handler);

    void Initialize();

    IList<shk> GetListeners();

    void AddListener(shk listener);

    string GetCulture();

    IObjectConverter GetConverter();

    void SetAliases(string name, List<string> aliases);

    bool IsCaching();

    void SetCaching(bool value);

    bool IsTagged();

    void SetTagged(bool value);

    DateTime GetTimestamp();

    void SetTimestamp(DateTime value);

    jiv GetMetrics();
}
