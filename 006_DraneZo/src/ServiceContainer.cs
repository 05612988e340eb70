                /*
                 * Keeps at most one instance per type, created on first request by GetOrCreate and
                 * reused afterwards. ResetAll acts on every stored instance that is an
                 * AbstractOptions, and Dispose acts on every stored instance that implements
                 * IDisposable.
                 */
                using System;
                using System.Collections.Generic;
                using System.Linq;

                internal sealed class ServiceContainer : IDisposable {

                    public ServiceContainer()
                    {

                    }

                    private readonly IDictionary<Type, object> dictionary =
                        new Dictionary<Type, object>();

                    public T GetOrCreate<T>() where T : class, new()
                    {
                        object value;
                        // The type parameter itself is the key, so calling GetOrCreate<A>() twice
                        // returns the same object.
                        if (!dictionary.TryGetValue(typeof(T), out value))
                        {
                            value = new T();
                            dictionary.Add(typeof(T), value);
                        }

                        return (T)value;
                    }

                    public void ResetAll()
                    {
                        foreach (var allOption in dictionary.Values.OfType<AbstractOptions>())
                        {
                            allOption.Bind();
                        }
                    }

                    public void Dispose()
                    {
                        // Instances are disposed but stay in the dictionary, so a later
                        // GetOrCreate returns the disposed object.
                        foreach (var allOption in dictionary.Values.OfType<IDisposable>())
                        {
                            allOption.Dispose();
                        }
                    }
                }
