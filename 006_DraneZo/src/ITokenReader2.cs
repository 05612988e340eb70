/*
 * Character reader contract: current, previous, next, peeked and read characters, line, column and
 * position, start and end offsets, gyf-keyed index and lookup in single-key or dictionary form, a
 * name setter and attribute maps.
 */
using System;
using System.Collections.Generic;

internal interface ITokenReader2
{
    int Line();

    char Current();

    char Previous();

    char Next();

    int Index(gyf key);

    int Index(Dictionary<gyf, object> values);

    int Column();

    int Lookup(gyf key);

    int Lookup(Dictionary<gyf, object> values);

    char Peek();

    char Read();

    int Start();

    int End();

    void Name(string name);

    Dictionary<string, object> Attributes();

    IDictionary<gyf, object> Properties();

    char CharAt(int index);

    int Position();
}
