/*
 * Resolves a collection-typed target into a populated list. The value provider supplies an
 * instance of the target type. A generic ICollection<T> that is not a non-generic IList is wrapped
 * in a CollectionListAdapter of T, so every fill goes through the IList interface. PopulateList
 * then copies the input into that list, told the element type and whether the target also
 * implements IList<>.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed partial class CollectionFactory : ITypeResolver2
{
    private readonly IValueProvider2 _factoryService;

    public CollectionFactory(IValueProvider2 factoryService)
    {
        if (factoryService == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1579432491));
        }

        this._factoryService = factoryService;
    }



    /// <summary>
    /// Returns false with a null out value for types that are neither ICollection&lt;T&gt; nor
    /// IList; every other path populates the list and returns true.
    /// </summary>
    bool ITypeResolver2.TryResolve(IStyleSource inputData, Type targetType, Func<IStyleSource, Type, object> embeddedDataConverter, out object outTo)
    {
        bool flag = true;

        Type type = TypeSearch.FindGenericBase(targetType, typeof(ICollection<>));
        Type elementType;
        IList list;
        if (type != null)
        {
            elementType = type.GetGenericArguments()[0];

            outTo = this._factoryService.GetValue(targetType);

            if (outTo is not IList list2)
            {

                // The flag stays true unless the provided object had to be wrapped and the target
                // type has no IList<> base, such as a plain ICollection<T> set.
                flag = TypeSearch.FindGenericBase(targetType, typeof(IList<>)) != null;

                // The adapter takes the provided object as its constructor argument, so writes to
                // the wrapper land in that object.
                list = (IList)Activator.CreateInstance(typeof(CollectionListAdapter<>).MakeGenericType(new Type[1] { elementType }), new object[] { outTo });
            }
            else
            {
                list = list2;
            }
        }
        else if (typeof(IList).IsAssignableFrom(targetType))
        {

            // A non-generic IList carries no element type, so its items are converted to object.
            elementType = typeof(object);

            outTo = this._factoryService.GetValue(targetType);


            list = (IList)outTo;
        }
        else
        {
            outTo = null;
            return false;
        }

        this.PopulateList(elementType, inputData, embeddedDataConverter, list, flag);

        return true;
    }

    private sealed class ElementWriter
    {
        public int Index;
        public CollectionTarget Target;

        internal void StoreElement(object value)
        {
            // Converts the value to the target's element type before overwriting the slot at
            // Index.
            this.Target.Items[this.Index] = ValueConverter2.Convert(value, this.Target.ElementType);
        }
    }

    private sealed class CollectionTarget
    {
        public IList Items;
        public Type ElementType;
    }
}
