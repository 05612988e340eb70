/*
 * Returns a geq provider and a function giving string suggestions per object.
 */
using System;
using System.Collections.Generic;
internal interface ISuggestionSource
{
    geq GetProvider();
    Func<object, IEnumerable<string>> GetSuggestions();
}
