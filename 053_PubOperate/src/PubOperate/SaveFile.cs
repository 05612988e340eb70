using System;

namespace PubOperate
{
    public class SaveFile
    {
        /// <summary>
        /// Writes the text to a new document when type is "doc", or to a workbook when type is
        /// "xlsx". Any other type writes nothing but still returns 0.
        /// </summary>
        public static int Save2LocalFiles(string type, string outfile, string content)
        {
            if(type == "doc")
            {
                ZenbeMex.Document doc = new ZenbeMex.Document();
                ZenbeMex.DocumentBuilder builder = new ZenbeMex.DocumentBuilder(doc);
                builder.Write(content);
                doc.Save(outfile);

            }
            else if(type == "xlsx")
            {
                Aspose.Cells.Workbook work = new Aspose.Cells.Workbook();
               Aspose.Cells.Cells cell =  work.Worksheets[0].Cells;
                // The full line break is matched first, so "\r\n" yields no empty item in
                // between; a lone '\r' or '\n' still starts a new row.
                string[] cellroom = content.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
               for(int i=0;i<cellroom.Length;i++)
               {
                   cell[i, 0].PutValue(cellroom[i]);
               }
               work.Save(outfile);
            }

            return 0;
        }
    }
}
