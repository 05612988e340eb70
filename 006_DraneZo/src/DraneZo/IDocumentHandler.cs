using System;
using DraneZo;

namespace DraneZo
{
    internal interface IDocumentHandler : IRangeSource, IRuleProvider
    {
        ResourceHandler Resolve(SourceInput input);

        IDataCursor Locate(IBrowserWindow3 window);

        Lookup Open(IBrowserWindow3 window);

        /// <summary>
        /// The global:: prefix makes this always System.IServiceProvider, even if DraneZo
        /// declares a type with the same name.
        /// </summary>
        ServiceContext GetService(global::System.IServiceProvider serviceProvider);
    }
}
