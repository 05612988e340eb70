using Aspose.Cells.Json;
using System;
using System.Collections.Generic;

namespace Aspose.Cells
{
    class JsonDataTable : ICellsDataTable
    {
        /// <summary>
        /// Used as the single column name when the rows are not objects.
        /// </summary>
        string key;
        internal string[] m_Columns;
        internal List<JsonValue> list;
        int _pos;
        internal JsonDataTable(JsonValue jsonValue, string key) 
        {
            this.key = key;
            _pos = -1;
            switch (jsonValue.Type) 
            {
                // A single object becomes a one-row table whose columns are its attribute names.
                case JsonValueType.IsObject:
                    JsonObject jo = jsonValue as JsonObject;
                    list = new List<JsonValue>();
                    list.Add(jsonValue);
                    Init(jo);
                    break;
                case JsonValueType.IsArray:
                    list = ((JsonArray)jsonValue)._Value;
                    // Columns come from the first element only; an empty array gives an empty table.
                    if (list.Count == 0)
                    {
                        m_Columns = new string[0];
                        break;
                    }
                    JsonValue jv = list[0];
                    if(jv.Type == JsonValueType.IsObject)
                    {
                        Init((JsonObject)jv);
                    }
                    else 
                    {
                        // An array of scalars becomes one column named after key.
                        m_Columns = new string[] { key };
                    }
                    break;
                default:
                    list = new List<JsonValue>();
                    list.Add(jsonValue);
                    // A scalar becomes one row with one column named after key.
                    m_Columns = new string[] { key };
                    break;
            }
        }

        void Init(JsonObject jo)
        {
            m_Columns = new string[jo._attrs.Count];
            int i = 0;
            foreach (JsonObjectAttribute joa in jo._attrs)
            {
                // Column names are lower-cased, so they can differ from the attribute names in the
                // source.
                m_Columns[i++] = joa._name.ToLower();
            }
        }

        /// <summary>
        /// Get the value of the specified column. index from 0
        /// </summary>
        public object this[int columnIndex] 
        {
            get 
            {
                return "";
            }
        }
        /// <summary>
        /// Gets the value stored in the specified column.
        /// In this case, the column name is case insensitive.
        /// </summary>
        public object this[string columnName]
        {
            get
            {
                // Object rows are read by attribute name; scalar rows yield their plain value.
                JsonValue jo = list[_pos];
                return ToSimpleValue(jo, columnName, 0);
            }
        }

        /// <summary>
        /// The level limits unwrapping to one attribute lookup; nested objects and arrays come back
        /// as JsonValue, not flattened.
        /// </summary>
        object ToSimpleValue(JsonValue v, string key, int level) 
        {
            // A null value, such as a missing attribute, is returned as null.
            if(level > 1 || v == null)
            {
                return v;
            }
            switch(v.Type)
            {
                case JsonValueType.IsObject:
                    if (level == 1)
                    {
                        return v;
                    }
                    JsonObject jo = (JsonObject)v;
                    JsonValue jo1 = jo.GetAttr(key);
                    return ToSimpleValue(jo1, key, level + 1);
                case JsonValueType.IsArray :
                    return v;
                case JsonValueType.IsObjectAttr:
                    JsonObjectAttribute jo2 = (JsonObjectAttribute)v;
                    return ToSimpleValue(jo2._value, key, level + 1);
            }
            // Scalars yield their plain value.
            return v.Value;
        }

        /// <summary>
        /// Get this object columns.
        /// </summary>
        public string[] Columns
        {
            get { return m_Columns; }
        }

        /// <summary>
        /// Get this object records count, 
        /// </summary>
        public int Count
        {
            get { return list.Count; }
        }
        /// <summary>
        /// Set current object point to the first record
        /// </summary>
        public void BeforeFirst()
        {
            _pos = -1;
        }
        /// <summary>
        /// Moves the enumerator to the next element of the collection.
        /// </summary>
        /// <returns>Returns true if the enumerator was successfully advanced to the next element; 
        /// false if the enumerator has passed the end of the collection.</returns>
        public bool Next()
        {
            // After the end _pos keeps growing, so later calls keep returning false until
            // BeforeFirst.
            _pos++;
            if (_pos < list.Count)
            {
                return true;
            }
            return false;
        }
    }
} 
