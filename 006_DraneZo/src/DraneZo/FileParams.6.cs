/*
 * Exposes a file's parameters (size, creation and modification dates, checksum) kept in the
 * dictionary held by ParamsDictionary. Each getter looks up a fixed key and returns a fallback
 * when the entry is absent or unreadable. Each setter converts the value into a document object
 * and puts it back under the same key, so changes go straight into the wrapped dictionary.
 */
using System;

namespace DraneZo
{
    /// <summary>
    /// Represents file properties
    /// </summary>
    public sealed class FileParams
    {
        /// <summary>
        /// Shared by every getter and setter; the internal constructor stores the given collection
        /// reference as is.
        /// </summary>
        internal IDomCollection ParamsDictionary;

        internal FileParams(IDomCollection fileParams)
        {
            ParamsDictionary = fileParams;
        }

        /// <summary>
        /// Creates an instance of FileParams class.
        /// </summary>
        /// <param name="spec">A FileSpecification object containing file parameters was taken from an acrobat document.</param>
        public FileParams(FileSpecification spec)
        {
            if (spec.GetParamsDictionary() == null)
            {
                // Rejects a specification without a parameters dictionary, so an instance built
                // here has a dictionary to wrap.
                throw new Exception((StringTable.GetString(-701937064)));
            }
            ParamsDictionary = new CosDictionaryObject((IExtendedNode)spec.GetParamsDictionary());
        }

        /// <summary>
        /// The size of a file in bytes.
        /// </summary>
        public int Size
        {
            get
            {
                return FloatUtil.GetIntValue(ParamsDictionary, (StringTable.GetString(-702288069)), -1);
            }
        }

        internal void SetSize(int value)
        {
            // The value is converted to an integer operand so the dictionary stores a number
            // object under the size key.
            IntegerOperand num = CosConverter.ToInteger(value);
            ParamsDictionary.Put((StringTable.GetString(-702288069)), num);
        }

        /// <summary>
        /// File creation date.
        /// </summary>
        public DateTime CreationDate
        {
            get
            {
                // The key is checked first so that a missing date yields DateTime.MinValue instead
                // of a failed lookup or cast.
                if (ParamsDictionary.ContainsKey((StringTable.GetString(-702280867))))
                {
                    return CosConverter.ConvertDate((ITextSpan)ParamsDictionary.Get((StringTable.GetString(-702280867))))
                        .ToDateTime();
                }

                return DateTime.MinValue;
            }
            set
            {
                // The string object is created with the dictionary as its owner, filled in place
                // by ConvertDate, then stored; the ModDate setter follows the same steps under its
                // own key.
                ITextSpan date = new StringObject((IExtendedNode)ParamsDictionary);
                CosConverter.ConvertDate(value, date);
                ParamsDictionary.Put((StringTable.GetString(-702280867)), (IDomNode)date);
            }
        }

        /// <summary>
        /// File date of last modification.
        /// </summary>
        public DateTime ModDate
        {
            get
            {
                if (ParamsDictionary.ContainsKey((StringTable.GetString(-702280920))))
                {
                    return CosConverter.ConvertDate((ITextSpan)ParamsDictionary.Get((StringTable.GetString(-702280920))))
                        .ToDateTime();
                }

                return DateTime.MinValue;
            }
            set
            {
                ITextSpan date = new StringObject((IExtendedNode)ParamsDictionary);
                CosConverter.ConvertDate(value, date);
                ParamsDictionary.Put((StringTable.GetString(-702280920)), (IDomNode)date);
            }
        }

        /// <summary>
        /// A 32-character string holding the MD5 checksum of the file's contents.
        /// </summary>
        public string CheckSum
        {
            get
            {
                try
                {
                    // The stored string is rendered as hex; any exception from reading or
                    // converting returns null instead of propagating.
                    String sum = FloatUtil.ToHexString(FloatUtil.GetStringValue(ParamsDictionary, (StringTable.GetString(-701800300))));
                    return sum;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
    }
}
