using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.BusinessCard
{
    /// <summary>
    /// Represents a vCard record.
    /// </summary>
    /// <remarks>The record describes a vCard property and can contain some parameters.</remarks>
    public abstract class VCardRecord : VCardBasePackage
    {
        private string type;

        /// <summary>
        /// The type name is kept in a field, not in the property map. VCardTextRecord uses it as
        /// the key of its value, so it must be set before that value is stored.
        /// </summary>
        internal VCardRecord(string name)
        {
            SetTypeName(name);
        }

        /// <summary>The content type of the value.</summary>
        public abstract VCardContentType ContentType { get; }

        /// <summary>Gets the record group.</summary>
        /// <value>The property group.</value>
        public string Group
        {
            get { return GetValue(StringTable.GetTagName(-510287146)).ToClass<string>(); }
        }

        internal void SetGroup(string group)
        {
            SetValue(StringTable.GetTagName(-510287146), (object)group);
        }

        /// <summary>Gets the preferability level of value or <b>null</b> if it's not setup.</summary>
        /// <value>Preferability level of value.</value>
        public int? PrefParameter
        {
            get { return GetValue(StringTable.GetTagName(-510281659)).ToStruct<int>(); }
        }

        internal void SetPrefParameter(int? value)
        {
            // A null level is stored as null.
            SetValue(StringTable.GetTagName(-510281659), (object)value);
        }

        /// <summary>Gets the TYPE values.</summary>
        /// <value>An array of TYPE values.</value>
        public string[] TypeParameters
        {
            get { return GetValue(StringTable.GetTagName(-510281634)).ToArray<string>(); }
        }

        /// <summary>Gets the anonym parameter values.</summary>
        /// <value>An array of anonym parameter values.</value>
        public string[] AnonymParameters
        {
            get { return GetValue(StringTable.GetTagName(-510286859)).ToArray<string>(); }
        }

        /// <summary>Gets the set of values that apply to the value of this<br /> <br /> property (parameter). Typically the default value is set, which may<br /> be overwritten by any of the predefined values (see <br /> RFC 2426).<br /> </summary>
        /// <value>An array of VALUE parameter values.</value>
        public string[] ValueParameters
        {
            get { return GetValue(StringTable.GetTagName(-510281607)).ToArray<string>(); }
        }

        /// <summary>Gets the vCard record value type name.</summary>
        /// <value>A value type name.</value>
        public string TypeName
        {
            get { return type; }
        }

        private void SetTypeName(string name)
        {
            type = name;
        }

        /// <summary>
        /// An explicit level always wins. Otherwise, a bare parameter or TYPE value equal to the
        /// preference key counts as 1, and anything else counts as 100. For example, a record with
        /// no level whose TYPE holds that name yields 1.
        /// </summary>
        internal int GetPreference()
        {
            int? level = PrefParameter;
            if (level != null)
            {
                return level.Value;
            }

            string[] anonymParams = AnonymParameters;
            if (anonymParams != null)
            {
                // The comparison ignores case, so any casing of the name matches.
                if (StringHelpers.EqualsAnyIgnoreCase(anonymParams, StringTable.GetTagName(-510281659)))
                {
                    return 1;
                }
            }

            string[] typeParams = TypeParameters;
            if (typeParams != null)
            {
                if (StringHelpers.EqualsAnyIgnoreCase(typeParams, StringTable.GetTagName(-510281659)))
                {
                    return 1;
                }
            }

            return 100;
        }

        /// <summary>
        /// TYPE values are searched first, then anonym parameters, ignoring case. A null list
        /// counts as no match.
        /// </summary>
        internal bool ContainsParameter(string parameterValue)
        {
            if (TypeParameters != null)
            {
                if (StringHelpers.EqualsAnyIgnoreCase(TypeParameters, parameterValue))
                {
                    return true;
                }
            }

            return AnonymParameters != null && StringHelpers.EqualsAnyIgnoreCase(AnonymParameters, parameterValue);
        }

        /// <summary>
        /// Returns the first element only when the stored value is a non-empty T[]. A missing,
        /// empty or differently typed value gives default(T).
        /// </summary>
        internal T GetFirstParameter<T>(string name)
        {
            T[] array = GetValue(name).RawValue as T[];

            if (array != null)
            {
                if (array.Length > 0) return array[0];
            }

            return default(T);
        }
    }
}
