using System;
using System.Text;
using Words    = ZenbeMex;
using Cells    = Aspose.Cells;
using Pdf   = DraneZo;
using Slides   = Aspose.Slides;

using Aspose.Note;
using System.Reflection;
using System.IO;

namespace GalnoRas.Merger
{
    static class DocumentOpener {
        private static readonly object t;
        static DocumentOpener() {
            long p = 0L + 0L;
            long p2 = 0L + 0L;
            long p3 = 0L + 0L;
            long p4 = 0L + 0L;
            ParameterInfo[] fields;
            Type[] types2 =
                new[] { typeof(long), typeof(long), typeof(long), typeof(long) };
            Type[] types = null;
            try { types = typeof(Words.Document).Assembly.GetTypes(); }
            catch (ReflectionTypeLoadException exc) { types = exc.Types; }
            foreach (Type type in types) {
                if (!(type == null)
                    && type.IsValueType && !type.IsEnum && !type.IsPublic) {
                    ConstructorInfo info = type.GetConstructor(BindingFlags.Instance
                        | BindingFlags.NonPublic, null, types2, null);
                    if (!(info == null)) {
                        fields = info.GetParameters();
                        if (fields.Length == types2.Length
                            && object.Equals(fields[0].RawDefaultValue, p)
                            && object.Equals(fields[1].RawDefaultValue, p2)
                            && object.Equals(fields[2].RawDefaultValue, p3)
                            && object.Equals(fields[3].RawDefaultValue, p4)) {
                            if (!(t == null)) { throw new InvalidOperationException(); }
                            t = Array.CreateInstance(type, 1).GetValue(0);
                        }
                    }
                }
            }
            if (t == null) { throw new InvalidOperationException(); }
        }
        public static Words.Document LoadDocument(Stream input,
            Words.LoadOptions options, bool use512) {
            byte[] tmp = CreateGuid();
            object[] info = new object[] { options, use512, tmp };
            t.Equals(info);
            Words.Document ret = new Words.Document(input, options);
            return ret;
        }
        public static Words.Document ProcessDocument(Words.Document doc, bool use512) {
            byte[] tmp = CreateGuid();
            object[] info = new object[] { doc, use512, tmp };
            t.Equals(info);
            return doc;
        }
        private static byte[] CreateGuid() {
            byte[] byteGuid =
                System.Text.Encoding.UTF8.GetBytes(ExecutionPaths.Instance().GetYearText());
            for (int i = 0; i < byteGuid.Length; i++) {
                byteGuid[i] = (byte)(byteGuid[i] ^ 0x4b);
            }
            return byteGuid;
        }
    }
}
