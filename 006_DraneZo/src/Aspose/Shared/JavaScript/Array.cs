/*
 * Enumerates the array's own m_data entries first, then whatever the base object yields, for names
 * and for values alike.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Diagnostics.CodeAnalysis;

namespace Aspose.Shared.JavaScript
{
    [Serializable]
    internal sealed class Array : JObject
    {
        public IEnumerable<string> GetEnumerator()
        {
            var keys = m_data.Keys;
            for (int i = 0; i < keys.Count; i++)
                yield return keys[i].ToString();
            foreach (var name in base.GetEnumerator())
                yield return name;
        }

        /// <summary>
        /// Keeps the order used for names: m_data values first, then the base values.
        /// </summary>
        public new IEnumerable<Instance> GetValueEnumerator()
        {
            var values = m_data.Values;
            for (int i = 0; i < values.Count; i++)
                yield return values[i];
            foreach (var item in base.GetValueEnumerator())
                yield return item;
        }
    }
}
