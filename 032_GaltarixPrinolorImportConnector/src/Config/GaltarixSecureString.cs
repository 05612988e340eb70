/*
 * Holds text in a private char array rather than an immutable string, so the characters can be
 * overwritten with zeros once they are no longer needed. Each append builds a new array holding
 * the old and new characters, then zeroes the old array. SecureClear zeroes the buffer and points
 * it back at a shared empty array, and the finalizer calls SecureClear. ToCharArray hands out a
 * copy, while ToCharArrayAndClear hands over the buffer itself and leaves this instance empty.
 */
using System;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// Since KwispNET class Password property does not support SecureString for password,
    /// To support this requirement from Cloud Security Perspective, have to use Variable of type 
    /// GaltarixSecureString when need KwispNET.Password property.
    /// </summary>
    public class GaltarixSecureString
    {
        /// <summary>
        /// Shared zero-length array that every empty instance points at; since it has no elements,
        /// clearing never writes to it.
        /// </summary>
        private static char[] EmptyStringArray = new char[0];

        /// <summary>
        /// Never null: every assignment uses either a fresh array or the shared empty one.
        /// </summary>
        private char[]  arr_CharString = EmptyStringArray;

        public GaltarixSecureString()
        {
        }

        public GaltarixSecureString( String str )
        {
            this.AppendString(str);
        }

        public GaltarixSecureString(char[] arr_Char)
        {
            this.AppendString(arr_Char);
        }

        /// <summary>
        /// Zeroes the old content before copying in the new, so the replaced characters do not
        /// linger in memory.
        /// </summary>
        public void SetString( char[] arr_Char )
        {
            this.SecureClear();
            this.AppendString(arr_Char);
        }

        /// <summary>
        /// The caller gets an independent copy; wiping it does not affect this instance, and wiping
        /// this instance does not affect it.
        /// </summary>
        public void ToCharArray( out char[] arr_Char )
        {
            arr_Char = new char[this.arr_CharString.Length];
            Array.Copy(this.arr_CharString, arr_Char, this.arr_CharString.Length );
        }

        public void ToCharArrayAndClear(out char[] arr_Char)
        {
            arr_Char = this.arr_CharString;
            // The buffer now belongs to the caller; this instance drops its reference without wiping it.
            this.arr_CharString = EmptyStringArray;
        }


        /// <summary>
        /// The returned string is immutable and cannot be zeroed; only this instance's buffer is
        /// wiped.
        /// </summary>
        public String ToStringAndClear()
        {
            String sTemp = new String(this.arr_CharString);
            this.SecureClear();
            return sTemp;
        }

        public int GetLength()
        {
            return this.arr_CharString.Length;
        }

        /// <summary>
        /// Example: with "ab" held, appending "cd" allocates a 4-element array holding "abcd" and
        /// zeroes the old 2-element one. The caller's array is copied, not kept, and null or empty
        /// input changes nothing.
        /// </summary>
        public void AppendString(char[] arr)
        {
            if (arr != null && arr.Length != 0)
            {
                if (this.arr_CharString.Length == 0)
                {
                    this.arr_CharString = new char[arr.Length];
                    Array.Copy(arr, this.arr_CharString, arr.Length);
                }
                else
                {
                    char[] arr_temp = this.arr_CharString;
                    this.arr_CharString = new char[arr_temp.Length + arr.Length];
                    Array.Copy(arr_temp, this.arr_CharString, arr_temp.Length );
                    // Copy Additional Chars After Orignal Length
                    Array.Copy(arr, 0, this.arr_CharString, arr_temp.Length, arr.Length);

                    // Clear Original String.
                    Array.Clear(arr_temp, 0, arr_temp.Length);
                }
            }
        }

        /// <summary>
        /// Reads the other instance's private buffer directly; when clear_source is true that
        /// buffer is zeroed after the copy, which leaves the source empty.
        /// </summary>
        public void AppendGaltarixSecureString(GaltarixSecureString secureString, bool clear_source)
        {
            this.AppendString(secureString.arr_CharString);
            if (clear_source)
                secureString.SecureClear();
        }

        public void AppendString(String sText)
        {
            if (!string.IsNullOrEmpty(sText))
                this.AppendString(sText.ToCharArray());
        }

        /// <summary>
        /// The length check keeps the shared empty array from being touched and makes repeated
        /// calls harmless.
        /// </summary>
        public void SecureClear()
        {
            if (this.arr_CharString.Length != 0)
            {
                Array.Clear(this.arr_CharString, 0, this.arr_CharString.Length);
                this.arr_CharString = EmptyStringArray;
            }
        }

        ~GaltarixSecureString()
        {
            this.SecureClear();
        }
    }
}
