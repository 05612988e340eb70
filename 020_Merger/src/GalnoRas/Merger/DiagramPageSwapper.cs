using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Aspose.Diagram;

namespace GalnoRas.Merger
{
    sealed class DiagramPageSwapper : DiagramExporterBase, IStreamProcessor {
        #region Public Methods

        /// <summary>
        /// Processes Visio document stream and returns result stream.
        /// </summary>
        /// <param name="input">Visio document stream.</param>
        /// <param name="options">Processing options.</param>
        /// <returns>Result stream.</returns>
        public Stream Process(Stream input, PageRange options)
        {
            var loadOptions = new DiagramLoadOptions(options.GetFormat(), options.GetName());
            var handler = new DiagramLoader2(input, loadOptions);
            Diagram diagram = handler.document;

            int first = Math.Min(options.GetStartPage(), options.GetEndPage());
            Page firstPage = diagram.Pages[first - 1];

            int second = Math.Max(options.GetStartPage(), options.GetEndPage());
            Page secondPage = diagram.Pages[second - 1];

            //create new document
            var result = new DiagramLoader2().document;
            //add masters
            foreach (Master master in diagram.Masters)
                result.Masters.Add(master);

            //add pages with changed places
            for (int i = 1; i <= diagram.Pages.Count; i++)
            {
                if (i == first)
                    result.Pages.Add(secondPage);
                else if (i == second)
                    result.Pages.Add(firstPage);
                else
                    result.Pages.Add(diagram.Pages[i-1]);
            }
            result.Pages.Remove(result.Pages[0]);

            TrimPages(result);
            return SaveToStream(result, options.GetFormat());
        }

        #endregion

    }
}
