/*
 * Settings for loading a document: title, mode, base URL, timestamp, environment, a list of
 * collected errors, named value lists, registered handlers, and switches for strict, quirks,
 * scripting, images, styles, caching and async. The quirks, images and styles switches have
 * setters only, so they cannot be read back through this interface.
 */
using System;
using System.Collections.Generic;

internal interface IDocumentSettings
{
    /// <summary>
    /// text is passed by ref, so an implementation can change the caller's string while splitting
    /// it under the given igm.igp mode.
    /// </summary>
    List<String> SplitValues(ref string text, igm.igp mode);

    void SetValues(List<String> values);

    String Combine(String first, String second);

    void Clear();

    void Register(String name, pfs handler);

    String GetAttribute(String name, String defaultValue);

    String GetProperty(String name, String defaultValue);

    string GetTitle();

    void SetTitle(string title);

    jed GetMode();

    void SetMode(jed mode);

    Boolean IsStrict();

    void SetStrict(Boolean value);

    void SetQuirks(Boolean value);

    Boolean IsScripting();

    void SetScripting(Boolean value);

    void SetImagesEnabled(Boolean value);

    void SetStylesEnabled(Boolean value);

    void SetHandler(hel handler);

    void Reset();

    IList<irw> GetErrors();

    void AddError(irw error);

    string GetBaseUrl();

    IScriptCallback GetScriptCallback();

    /// <summary>
    /// Unlike the one-argument SetValues, this overload links the list to a name.
    /// </summary>
    void SetValues(String name, List<String> values);

    Boolean IsCaching();

    void SetCaching(Boolean value);

    Boolean IsAsync();

    void SetAsync(Boolean value);

    System.DateTime GetTimestamp();

    void SetTimestamp(System.DateTime timestamp);

    azr GetEnvironment();
}
