/*
 * Loads a JSON stream into the workbook. The load options are converted to JSON load options, the
 * stream is parsed into a value tree, and the tree is passed, with the reader's object count and
 * attribute-name flag, to JsonUtility.ImportData. When nothing is parsed, the workbook is left
 * unchanged.
 */
using Aspose.Cells.Json;
using Aspose.Cells.Utility;
using System.IO;

namespace Aspose.Cells.Json
{
    class JsonFileReader
    {
        private Workbook _book;

        internal JsonFileReader(Workbook book)
        {
            this._book = book;
        }
        internal void Read(string fileName, Stream originalStream, LoadOptions Loadoptions)
        {

            JsonLoadOptions loadOptions = JsonLoadOptions.ToJsonLoadOptions(Loadoptions);
            // Negative start positions are clamped to zero.
            int ifirstRowIndex = loadOptions._row < 0 ? 0 : loadOptions._row;
            int ifirstColIndex = loadOptions._column < 0 ? 0 : loadOptions._column;
            int[] point = new int[] { ifirstRowIndex, ifirstColIndex };
            JsonReader jsonReader = new JsonReader(originalStream, this._book.Settings.FormatRelInfo);
            JsonValue rootValue = jsonReader.ReadJsonValue();

            if (rootValue == null)
            {
                return;
            }
            // These reader results are captured before the reader is cleared.
            int objectCount = jsonReader.ObjectCount;
            bool hasObjectAttrName = jsonReader.HasObjectAttrName;
            jsonReader.Clear();
            jsonReader = null;

            JsonUtility.ImportData(rootValue, objectCount, hasObjectAttrName, this._book, loadOptions);
        }
    }
}
