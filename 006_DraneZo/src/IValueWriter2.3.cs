/*
 * Error sink with eleven methods that take a target object: ten WriteValue overloads and one
 * WriteValue2. They differ in which of a name, text, ints and two bools come with the target, and
 * all but the target-only overload take an ITextSource.
 */
using System.Runtime.CompilerServices;

       internal interface IValueWriter2 : IErrorSink
    {
        void WriteValue(object target , string name , ITextSource source);
        void WriteValue(object target , string name , string text , ITextSource source);
        void WriteValue(object target , string name , bool flag , ITextSource source);
        void WriteValue(object target , int first , int second , int third , ITextSource source);
        void WriteValue(object target , string name , int first , int second , ITextSource source);
        void WriteValue(object target , string name , string text , int number , bool firstFlag , bool secondFlag , ITextSource source);
        void WriteValue(object target , string name , int number , bool firstFlag , bool secondFlag , ITextSource source);
        /// <summary>
        /// Its parameters match the text-taking WriteValue overload, and two overloads cannot share
        /// one signature, so this method needs a separate name.
        /// </summary>
        void WriteValue2(object target , string name , string text , ITextSource source);
        void WriteValue(object target);
        void WriteValue(object target , string name , int number , ITextSource source);
        void WriteValue(object target , ITextSource source);
    }
