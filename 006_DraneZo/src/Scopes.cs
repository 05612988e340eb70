/*
 * Factory methods that open scopes for service, rendering and output work. Each method passes its
 * arguments unchanged to the Begin method of one scope type and returns the result typed as
 * IDisposable. Callers can therefore wrap the work in a using block and end the scope by disposing
 * it. Nothing is checked or changed along the way, so any argument rules come from the Begin
 * methods themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal static class Scopes
{
    internal static class General
    {
        public static IDisposable ForServices(object owner, IServiceProvider services)
        {
            var scope = ServiceScope.Begin(owner, services);
            return scope;
        }
    }

    internal static class Rendering
    {
        /// <summary>
        /// The handler is passed to PartScope exactly as given.
        /// </summary>
        public static IDisposable ForPart(RenderContext context, DocumentPart part, Handler<bool, int> handler)
        {
            var scope = PartScope.Begin(context, part, handler);
            return scope;
        }

        /// <summary>
        /// The condition is passed on as a delegate, not evaluated here.
        /// </summary>
        public static IDisposable ForCondition(ConversionOptions options, Func<bool> condition)
        {
            var scope = ConditionalScope.Begin(options, condition);
            return scope;
        }

        public static IDisposable ForOptions(ConversionOptions options)
        {
            var scope = OptionsScope.Begin(options);
            return scope;
        }
    }

    internal static class Output
    {
        public static IDisposable ForContext(ConversionOptions options, RenderContext context)
        {
            var scope = ContextScope.Begin(options, context);
            return scope;
        }

        public static IDisposable ForStream(DocumentPart part, Stream stream, ConversionOptions options)
        {
            var scope = PartStreamScope.Begin(part, stream, options);
            return scope;
        }

        /// <summary>
        /// The whole list and the shared stream go to a single scope, not one scope per part.
        /// </summary>
        public static IDisposable ForParts(List<DocumentPart> parts, Stream stream, ConversionOptions options)
        {
            var scope = PartListScope.Begin(parts, stream, options);
            return scope;
        }

        public static IDisposable ForData(DocumentPart part, PartDescriptor descriptor, byte[] data)
        {
            // The byte array is handed over as the same reference; this method makes no copy.
            var scope = PartDataScope.Begin(part, descriptor, data);
            return scope;
        }
    }
}
