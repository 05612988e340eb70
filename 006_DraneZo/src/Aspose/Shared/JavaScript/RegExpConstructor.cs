using System;

namespace Aspose.Shared.JavaScript
{
    /// <summary>
    /// Provides the global constructor implementation of the RegExp object.
    /// </summary>
    [Serializable]
    internal sealed partial class RegExpConstructor : Constructor
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the RegExpConstructor class.
        /// </summary>
        /// <param name="engine">The script engine.</param>
        public RegExpConstructor(ScriptEngine engine)
            : base(engine)
        {
            this.SetName(EncodedStrings.GetString(-257586262));
            this.DefineProperty(Function.PrototypeName, engine.GetGlobal().CreatePrototype(this), PropertyAttributes.ReadOnly | PropertyAttributes.DontEnum | PropertyAttributes.DontDelete);
        }
        #endregion

        #region Overriden Methods

        /// <summary>
        /// Each static property is an ArgumentFunction bound to this constructor's object and
        /// marked DontEnum, so for-in loops over the constructor do not list it.
        /// </summary>
        public override void CreateProperties(ScriptEngine engine)
        {
            JObject o = GetObject();
            o.DefineProperty(EncodedStrings.GetString(-257587215), new ArgumentFunction(engine, EncodedStrings.GetString(-257587215), o), PropertyAttributes.DontEnum);
            o.DefineProperty(EncodedStrings.GetString(-257587232), new ArgumentFunction(engine, EncodedStrings.GetString(-257587232), o), PropertyAttributes.DontEnum);
            o.DefineProperty(EncodedStrings.GetString(-257559345), new ArgumentFunction(engine, EncodedStrings.GetString(-257559345), o), PropertyAttributes.DontEnum);
            o.DefineProperty(EncodedStrings.GetString(-257559297), new ArgumentFunction(engine, EncodedStrings.GetString(-257559297), o), PropertyAttributes.DontEnum);
            o.DefineProperty(EncodedStrings.GetString(-257811569), new ArgumentFunction(engine, EncodedStrings.GetString(-257811569), o), PropertyAttributes.DontEnum);
        }
        /// <summary>
        /// Gets the value of the LastIndex property.
        /// </summary>
        /// <param name="that">The "this" object.</param>
        /// <param name="p">A set of all parameters.</param>
        /// <returns>The value of the LastIndex property.</returns>
        public Instance GetLastIndex(RegExp that, Instance[] p)
        {
            // Reads the same property that New initialises to 0.
            return that.Get(EncodedStrings.GetString(-257559345));
        }
        /// <summary>
        /// Creates a new instance of the RegExp class.
        /// </summary>
        /// <returns>A new empty RegExp object.</returns>
        public RegExp New()
        {
            return this.New(string.Empty, false, false, false);
        }
        /// <summary>
        /// Creates a new instance of the RegExp class.
        /// </summary>
        /// <param name="pattern">The string to use as a pattern for the RegExp.</param>
        /// <param name="g">true if the g(global) flag should be used.</param>
        /// <param name="i">true if the i(ignoreCase) flag should be used.</param>
        /// <param name="m">true if the m(multiline) flag should be used.</param>
        /// <returns>A new RegExp object.</returns>
        public RegExp New(String pattern, bool g, bool i, bool m)
        {
            // The flags go to the RegExp itself; only the global flag is also written as a
            // property below, so ignore-case and multiline have no matching property set here.
            RegExp newregexp = new RegExp(pattern, g, i, m, GetObject());
            newregexp.Put(EncodedStrings.GetString(-257536465), GetEngine().GetGlobal().CreateString(pattern));
            // Every new object starts with the LastIndex-style property at 0, whatever the flags
            // are.
            newregexp.Put(EncodedStrings.GetString(-257559345), GetEngine().GetGlobal().CreateNumber(0d));
            newregexp.Put(EncodedStrings.GetString(-257559334), GetEngine().GetGlobal().CreateBoolean(g));
            return newregexp;
        }
        /// <summary>
        /// Executes the regular expression and gets a value indicating whether a match was found.
        /// </summary>
        /// <param name="that">The 'this' argument.</param>
        /// <param name="p">A set of all parameters.</param>
        /// <returns>true if the regular expression found a match.</returns>
        public Instance Test(RegExp that, Instance[] p)
        {
            // A failed match is anything that is not an Array or is an Array of length zero; both
            // give false.
            Array arrayResult = Exec(that, p) as Array;
            return GetEngine().GetGlobal().CreateBoolean(arrayResult != null && arrayResult.GetLength() > 0);
        }
        /// <summary>
        /// Converts the specified argument into a RegExp object.
        /// </summary>
        /// <param name="call">The current function context.</param>
        /// <param name="that">The 'this' argument.</param>
        /// <param name="p">A set of all parameters.</param>
        /// <returns>An Instance object.</returns>
        public override Instance Construct(FunctionContext call, DictionaryObject that, Instance[] p)
        {
            // With no arguments the result is the empty pattern with every flag off, the same as
            // New().
            if (p.Length == 0)
            {
                return call.Return(New());
            }
            else
            {
                bool g = false, i = false, m = false;
                // Flags are read when two or more arguments are passed; with one argument all
                // flags stay false, and any arguments after the second are ignored.
                if (p.Length >= 2)
                {
                    string flags = p[1].ToString();
                    // Each flag is tested separately with Contains, so the order of the letters
                    // does not matter and a repeated or unknown letter is not rejected.
                    if (flags != null)
                    {
                        m = flags.Contains(EncodedStrings.GetString(-257776850));
                        i = flags.Contains(EncodedStrings.GetString(-257766576));
                        g = flags.Contains(EncodedStrings.GetString(-257850367));
                    }
                }
                // The first argument is always turned into a string, so a RegExp passed as the
                // pattern is handled by its ToString result and its own flags are not carried
                // over.
                return call.Return(New(p[0].ToString(), g, i, m));
            }
        }
        #endregion

        /// <summary>
        /// Converts the specified argument into a RegExp object.
        /// </summary>
        /// <param name="that">The 'this' argument.</param>
        /// <param name="p">A set of all parameters.</param>
        /// <returns>An Instance object.</returns>
        public Instance InvokeObjectConstructor(DictionaryObject that, Instance[] p)
        {
            // Converts only the 'this' object to a string; the arguments in p are not used.
            return GetEngine().GetGlobal().CreateString(that.ToString());
        }
    }
}
