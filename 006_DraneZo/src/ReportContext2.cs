                /*
                 * Bundles the collaborators a report run needs: an acceptor registry, a visitor, a
                 * value callback, JSON converters and a set of service registries. The constructor
                 * checks each argument in turn and throws ArgumentNullException on the first null
                 * one, naming it with a string from the string table, so a built instance never
                 * holds a null reference. The setters are private and are called only from the
                 * constructor, so these references do not change afterwards. Callers read them
                 * through the internal getters or fetch a single service by type.
                 */
                using System;
                using System.Collections.Generic;
                using System.Linq;

                internal sealed class ReportContext2
                {
                    private IRegistry2<IElementAcceptor> _root;
                    private IElementVisitor _options;
                    private ValueCallback _context;
                    private IEnumerable<IJsonConverter> _extensions;
                    private readonly IEnumerable<IRegistry2<IServiceEntry>> _services;

                    public ReportContext2(IRegistry2<IElementAcceptor> root, IElementVisitor options, IEnumerable<IRegistry2<IServiceEntry>> services, IEnumerable<IJsonConverter> extensions, ValueCallback context)
                    {
                        if (root == null)
                            throw new ArgumentNullException(StringTable5.Lookup(-843745990));
                        SetRoot(root);

                        if (options == null)
                            throw new ArgumentNullException(StringTable5.Lookup(-843745841));
                        SetOptions(options);

                        if (services == null)
                            throw new ArgumentNullException(StringTable5.Lookup(-843745836));
                        // The service sequence is stored as given and is enumerated again on each
                        // GetService call.
                        _services = services;

                        if (extensions == null)
                            throw new ArgumentNullException(StringTable5.Lookup(-843745831));
                        SetExtensions(extensions);

                        if (context == null)
                            throw new ArgumentNullException(StringTable5.Lookup(-843745810));
                        SetContext(context);
                    }

                    internal IRegistry2<IElementAcceptor> GetRoot()
                    {
                        return _root;
                    }

                    private void SetRoot(IRegistry2<IElementAcceptor> value)
                    {
                        _root = value;
                    }

                    internal IElementVisitor GetOptions()
                    {
                        return _options;
                    }

                    private void SetOptions(IElementVisitor value)
                    {
                        _options = value;
                    }

                    internal ValueCallback GetContext()
                    {
                        return _context;
                    }

                    private void SetContext(ValueCallback value)
                    {
                        _context = value;
                    }

                    internal IEnumerable<IJsonConverter> GetExtensions()
                    {
                        return _extensions;
                    }

                    private void SetExtensions(IEnumerable<IJsonConverter> value)
                    {
                        _extensions = value;
                    }

                    public T GetService<T>() where T : IRegistry2<IServiceEntry>
                    {
                        // Single requires exactly one service of type T; finding none, or two or
                        // more, throws InvalidOperationException.
                        return _services.OfType<T>().Single();
                    }
                }
