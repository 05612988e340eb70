/*
 * Set of T items in which every method takes an IServiceLocator. It covers membership and match
 * tests, adding, inserting and removing items, and registering an item against a service type,
 * with or without an implementation type.
 */
using System;

interface IPredicateSet<T>
{
    bool Contains(IServiceLocator locator, T item);
    bool IsMatch(IServiceLocator locator, IServiceLocator other, T item);
    bool IsMatch(ServiceKey key, IServiceLocator locator, T item);
    void Add(IServiceLocator locator, T item);
    void Register(IServiceLocator locator, Type serviceType, Type implementationType, T item);
    void Remove(IServiceLocator locator, T item);
    void RegisterDefault(IServiceLocator locator, Type serviceType, T item);
    void Insert(IServiceLocator locator, T item);
}
