/*
 * Writer contract that takes a target and two string-keyed dictionaries. Write is marked with
 * RequiresMarker(true).
 */
using System.Collections.Generic;

internal interface IAnnotationWriter
{
    [RequiresMarker(true)]
    void Write(gjm target, IDictionary<string, the> first, IDictionary<string, the> second);
}
