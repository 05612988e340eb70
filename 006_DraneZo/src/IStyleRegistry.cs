/*
 * Keeps FontProgramRef values under string names, with add, contains, get, find and remove. Get
 * and contains have LookupOptions overloads, there is resolution by IndexKey, and GetAllEntries
 * returns string-pair lists per key.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

internal interface IStyleRegistry
{
    //
    // Instance methods
    //
    LookupTable2<string, List<KeyValuePair<string, string>>> GetAllEntries();

    void Add(string p0, FontProgramRef p1);

    bool Contains(string p0, LookupOptions p1);

    bool Contains(string p0);

    FontProgramRef Get(string p0, LookupOptions p1);

    FontProgramRef Get(string p0);

    FontProgramRef Find(string p0);

    FontProgramRef Remove(string p0);

    FontProgramRef Resolve(IndexKey p0);

    IElementNode2 Load(string p0);
}
