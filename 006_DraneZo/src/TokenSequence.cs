/*
 * StateRecord's constructor stores the flag in isSet and keeps the given list itself, not a copy,
 * in names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
 
internal sealed partial class TokenSequence : IDisposable, IEnumerable, IEnumerable<ItemRecord>
{
    public partial struct StateRecord
    {
        internal StateRecord(bool isTextIcon, List<string> codes)
        {
            isSet = isTextIcon;
            names = codes;
        }
    }
 
}
