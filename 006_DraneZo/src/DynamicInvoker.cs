/*
 * Wraps a typed function as an ItemNode whose Invoke takes an object plus a loose argument array.
 * The nested CallBuilder configures one DynamicInvoker through chained calls. It sets the name and
 * root on duww and adds deferred RenderOptions4 items. It also turns a Func of up to ten typed
 * parameters into a DelegateInvoker stored in handler. Each WithDelegate overload builds a lambda
 * that casts array element i to the matching type parameter, and some overloads pass the leading
 * object through first. A WithDelegate call must come before Invoke, since Invoke reads handler
 * directly.
 */
using System;

internal sealed class DynamicInvoker : ItemNode
{
    /// <summary>
    /// Holds the adapted function and stays null until a WithDelegate overload sets it; each
    /// overload overwrites it, so the last one called wins.
    /// </summary>
    DelegateInvoker handler;
    public DynamicInvoker()
    {
    }
    /// <summary>
    /// Hands the first argument and the params array to handler unchanged. With the params form,
    /// Invoke(x) passes an empty array rather than null, while Invoke(x, null) passes a null array;
    /// if handler is still null, this line throws NullReferenceException.
    /// </summary>
    public override Object Invoke(Object a, params Object[] b)
    {
        DynamicInvoker c = this;
        return c.handler.Invoke(a, b);
    }
    /// <summary>
    /// Every method returns this same builder so calls chain, and all of them change the one
    /// DynamicInvoker reached through duww.
    /// </summary>
    internal sealed class CallBuilder : NamedElement2.ValueHolder<DynamicInvoker>
    {
        public CallBuilder WithMethodName(string s)
        {
            CallBuilder c = this;
            duww.SetName(s);
            return c;
        }
        /// <summary>
        /// Passes rcuObject straight to SetRoot with no null check here.
        /// </summary>
        public CallBuilder WithArguments(NodeDefinition rcuObject)
        {
            CallBuilder c = this;
            duww.SetRoot(rcuObject);
            return c;
        }
        /// <summary>
        /// The lambda captures name, param and value and calls WithName, WithChannel and
        /// WithEnabled in that order on the object RenderOptions4 hands it; this method does not
        /// run the lambda itself. Each call adds a new item, so repeating the same name gives two
        /// entries.
        /// </summary>
        public CallBuilder AddDeferredCall(string name, NodeDefinition param, bool value)
        {
            duww.GetItems().Add(new RenderOptions4(z =>
            {
                z.WithName(name).WithChannel(param).WithEnabled(value);
            }));
            return this;
        }
        /// <summary>
        /// Overloads come in pairs for each arity: in one form the first Func parameter is Object
        /// and receives the first Invoke argument, and in the other that argument is dropped. Here
        /// only that object reaches a and the array is never read, so any array, even null, works.
        /// </summary>
        public CallBuilder WithDelegate<TResult>(Func<Object, TResult> a)
        {
            duww.handler = new DelegateInvoker((z, z1) => a(z));
            return this;
        }
        public CallBuilder WithDelegate<TResult>(Func<TResult> a)
        {
            // Both the object and the array are ignored; only a's result comes back.
            duww.handler = new DelegateInvoker((z, z1) => a());
            return this;
        }
        /// <summary>
        /// Mixed form: z goes in as the first argument and z1[0], cast to TParam1, as the second; a
        /// null array throws NullReferenceException when it is indexed.
        /// </summary>
        public CallBuilder WithDelegate<TParam1, TResult>(Func<Object, TParam1, TResult> a)
        {
            duww.handler = new DelegateInvoker((z, z1) => a(z, ((TParam1)z1[0])));
            return this;
        }
        /// <summary>
        /// Example: WithDelegate((int n) =&gt; n * 2) then Invoke(t, 21) stores a boxed 21 in
        /// z1[0], unboxes it to int and returns 42, with t dropped. A boxed long 21 would throw
        /// InvalidCastException, since unboxing needs the exact type, and a null element throws
        /// NullReferenceException for a value-type TParam1.
        /// </summary>
        public CallBuilder WithDelegate<TParam1, TResult>(Func<TParam1, TResult> a)
        {
            duww.handler = new DelegateInvoker((z, z1) => a(((TParam1)z1[0])));
            return this;
        }
        public CallBuilder WithDelegate<TParam1, TParam2, TResult>(Func<Object, TParam1, TParam2, TResult> a)
        {
            // Reads only z1[0] and z1[1]: a one-element array throws IndexOutOfRangeException,
            // while elements past index 1 are ignored.
            duww.handler = new DelegateInvoker((z, z1) => a(z, ((TParam1)z1[0]), ((TParam2)z1[1])));
            return this;
        }
        public CallBuilder WithDelegate<TParam1, TParam2, TResult>(Func<TParam1, TParam2, TResult> a)
        {
            duww.handler = new DelegateInvoker((z, z1) => a(((TParam1)z1[0]), ((TParam2)z1[1])));
            return this;
        }
        public CallBuilder WithDelegate<TParam1, TParam2, TParam3, TResult>(Func<Object, TParam1, TParam2, TParam3, TResult> a)
        {
            duww.handler = new DelegateInvoker((z, z1) => a(z, ((TParam1)z1[0]), ((TParam2)z1[1]), ((TParam3)z1[2])));
            return this;
        }
        public CallBuilder WithDelegate<TParam1, TParam2, TParam3, TResult>(Func<TParam1, TParam2, TParam3, TResult> a)
        {
            duww.handler = new DelegateInvoker((z, z1) => a(((TParam1)z1[0]), ((TParam2)z1[1]), ((TParam3)z1[2])));
            return this;
        }
        /// <summary>
        /// The casts run left to right as the arguments are evaluated, so a failing cast stops the
        /// call before a runs.
        /// </summary>
        public CallBuilder WithDelegate<TParam1, TParam2, TParam3, TParam4, TResult>(Func<Object, TParam1, TParam2, TParam3, TParam4, TResult> a)
        {
            duww.handler = new DelegateInvoker((z, z1) => a(z, ((TParam1)z1[0]), ((TParam2)z1[1]), ((TParam3)z1[2]),
                ((TParam4)z1[3])));
            return this;
        }
        public CallBuilder WithDelegate<TParam1, TParam2, TParam3, TParam4, TResult>(Func<TParam1, TParam2, TParam3, TParam4, TResult> a)
        {
            duww.handler = new DelegateInvoker((z, z1) => a(((TParam1)z1[0]), ((TParam2)z1[1]), ((TParam3)z1[2]),
                ((TParam4)z1[3])));
            return this;
        }
        public CallBuilder WithDelegate<TParam1, TParam2, TParam3, TParam4, TParam5, TResult>(
            Func<Object, TParam1, TParam2, TParam3, TParam4, TParam5, TResult> a)
        {
            // The array positions must line up with TParam1 through TParam5 in order, because
            // nothing checks the types until each cast runs.
            duww.handler = new DelegateInvoker((z, z1) => a(z, ((TParam1)z1[0]), ((TParam2)z1[1]), ((TParam3)z1[2]),
                ((TParam4)z1[3]), ((TParam5)z1[4])));
            return this;
        }
        public CallBuilder WithDelegate<TParam1, TParam2, TParam3, TParam4, TParam5, TResult>(
            Func<TParam1, TParam2, TParam3, TParam4, TParam5, TResult> a)
        {
            duww.handler = new DelegateInvoker((z, z1) => a(((TParam1)z1[0]), ((TParam2)z1[1]), ((TParam3)z1[2]),
                ((TParam4)z1[3]), ((TParam5)z1[4])));
            return this;
        }
        public CallBuilder WithDelegate<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TResult>(
            Func<Object, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TResult> a)
        {
            duww.handler = new DelegateInvoker((z, z1) => a(z, ((TParam1)z1[0]), ((TParam2)z1[1]), ((TParam3)z1[2]),
                ((TParam4)z1[3]), ((TParam5)z1[4]), ((TParam6)z1[5])));
            return this;
        }
        public CallBuilder WithDelegate<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TResult>(
            Func<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TResult> a)
        {
            duww.handler = new DelegateInvoker((z, z1) => a(((TParam1)z1[0]), ((TParam2)z1[1]), ((TParam3)z1[2]),
                ((TParam4)z1[3]), ((TParam5)z1[4]), ((TParam6)z1[5])));
            return this;
        }
        public CallBuilder WithDelegate<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TResult>(
            Func<Object, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TResult> a)
        {
            duww.handler = new DelegateInvoker((z, z1) => a(z, ((TParam1)z1[0]), ((TParam2)z1[1]), ((TParam3)z1[2]),
                ((TParam4)z1[3]), ((TParam5)z1[4]), ((TParam6)z1[5]), ((TParam7)z1[6])));
            return this;
        }
        public CallBuilder WithDelegate<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TResult>(
            Func<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TResult> a)
        {
            duww.handler = new DelegateInvoker((z, z1) => a(((TParam1)z1[0]), ((TParam2)z1[1]), ((TParam3)z1[2]),
                ((TParam4)z1[3]), ((TParam5)z1[4]), ((TParam6)z1[5]), ((TParam7)z1[6])));
            return this;
        }
        public CallBuilder WithDelegate<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TResult>(
            Func<Object, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TResult> a)
        {
            duww.handler = new DelegateInvoker((z, z1) => a(z, ((TParam1)z1[0]), ((TParam2)z1[1]), ((TParam3)z1[2]),
                ((TParam4)z1[3]), ((TParam5)z1[4]), ((TParam6)z1[5]), ((TParam7)z1[6]), ((TParam8)z1[7])));
            return this;
        }
        public CallBuilder WithDelegate<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TResult>(
            Func<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TResult> a)
        {
            duww.handler = new DelegateInvoker((z, z1) => a(((TParam1)z1[0]), ((TParam2)z1[1]), ((TParam3)z1[2]),
                ((TParam4)z1[3]), ((TParam5)z1[4]), ((TParam6)z1[5]), ((TParam7)z1[6]), ((TParam8)z1[7])));
            return this;
        }
        public CallBuilder WithDelegate<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TParam9, TResult>(
            Func<Object, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TParam9, TResult> a)
        {
            duww.handler = new DelegateInvoker((z, z1) => a(z, ((TParam1)z1[0]), ((TParam2)z1[1]), ((TParam3)z1[2]),
                ((TParam4)z1[3]), ((TParam5)z1[4]), ((TParam6)z1[5]), ((TParam7)z1[6]), ((TParam8)z1[7]),
                ((TParam9)z1[8])));
            return this;
        }
        public CallBuilder WithDelegate<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TParam9, TResult>(
            Func<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TParam9, TResult> a)
        {
            duww.handler = new DelegateInvoker((z, z1) => a(((TParam1)z1[0]), ((TParam2)z1[1]), ((TParam3)z1[2]),
                ((TParam4)z1[3]), ((TParam5)z1[4]), ((TParam6)z1[5]), ((TParam7)z1[6]), ((TParam8)z1[7]),
                ((TParam9)z1[8])));
            return this;
        }
        public CallBuilder WithDelegate<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TParam9, TParam10,
            TResult>(
                Func<Object, TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TParam9,
                    TParam10, TResult> a)
        {
            // This is the largest arity: the Object form needs at least ten array elements, at
            // indexes 0 through 9, besides the leading object.
            duww.handler = new DelegateInvoker((z, z1) => a(z, ((TParam1)z1[0]), ((TParam2)z1[1]), ((TParam3)z1[2]),
                ((TParam4)z1[3]), ((TParam5)z1[4]), ((TParam6)z1[5]), ((TParam7)z1[6]), ((TParam8)z1[7]),
                ((TParam9)z1[8]),
                ((TParam10)z1[9])));
            return this;
        }
        public CallBuilder WithDelegate<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TParam9, TParam10,
            TResult>(
                Func<TParam1, TParam2, TParam3, TParam4, TParam5, TParam6, TParam7, TParam8, TParam9, TParam10,
                    TResult> a)
        {
            // Same mapping without the leading object; an array of fewer than ten elements fails
            // at the first missing index.
            duww.handler = new DelegateInvoker((z, z1) => a(((TParam1)z1[0]), ((TParam2)z1[1]), ((TParam3)z1[2]),
                ((TParam4)z1[3]), ((TParam5)z1[4]), ((TParam6)z1[5]), ((TParam7)z1[6]), ((TParam8)z1[7]),
                ((TParam9)z1[8]),
                ((TParam10)z1[9])));
            return this;
        }
    }
}
