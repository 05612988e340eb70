namespace Aspose.Font.TtfTables {
    using Aspose.Font.Ttf;
    using System.IO;


    /// <summary>
    /// This table defines the font management program for a TrueType font. This program includes declarations of functions that are called by control value programs or by font programs. 
    /// This table is optional and does not need to be present for any given TrueType font.
    /// </summary>
    public class TtfFpgmTable : TtfTableBase {
        internal byte[] programBytes;
        /// <summary>
        /// Volatile so the unlocked first check sees a value published by another thread; the check
        /// is repeated under the lock so the program runs only once.
        /// </summary>
        private volatile bool instructionsExecuted = false;
        private object syncObject = new object();
        private FunctionTable functionTable = new FunctionTable();


        internal TtfFpgmTable(TtfTableRepository repository, TtfFont font)
            : base(repository, font) { }


        internal TtfFpgmTable(TableRecord3 record, uint tag, uint length, uint offset)
            : base(record, tag, length, offset) { }


        /// <summary>
        /// Tag of Font program table
        /// </summary>
        public static string Tag {
            get {
                return "fpgm";
            }
        }


        internal byte[] GetProgramBytes() {
            this.EnsureDataLoaded();
            return this.programBytes;
        }


        /// <summary>
        /// Font management program for a TrueType font
        /// </summary>
        public byte[] Program {
            get {
                this.EnsureDataLoaded();
                return this.programBytes;
            }
        }


        /// <summary>
        /// Declarations of functions that are called by control value programs or by font programs
        /// </summary>
        /// <returns>Function table defined by the font program</returns>
        internal FunctionTable GetProgram() {
            // Running the font program fills the function table; this happens lazily, on the first
            // call only.
            this.EnsureExecution();
            return this.functionTable;
        }


        internal override void Prepare(BinaryFontReader fileReader) {
            base.Prepare(fileReader);
        }


        internal override void Load(BinaryFontReader fileReader) {
            base.Load(fileReader);
            fileReader.SeekTo(this.Offset);
            this.programBytes = fileReader.ReadBytes((int)this.Length);
        }


        internal override void Save(out byte[] data, out uint length, out uint checksum) {
            if (this.IsModified()) {
                using (MemoryStream stream = new MemoryStream())
                using (BigEndianWriter writer = new BigEndianWriter(stream, true)) {
                    if (this.programBytes != null) {
                        writer.WriteBytes(this.programBytes);
                    }
                    this.ReturnAndUpdate(writer, stream, out data, out length, out checksum);
                }
            }
            else {
                base.Save(out data, out length, out checksum);
            }
        }


        private void EnsureExecution() {
            if (!this.instructionsExecuted) {
                lock (this.syncObject) {
                    if (this.instructionsExecuted) {
                        return;
                    }


                    InstructionInterpreter interpreter = new InstructionInterpreter(this.Program, this.GetFont());
                    interpreter.Execute();
                    this.functionTable = interpreter.GetFunctionTable();
                    // Set last, so a failed run leaves the flag false and the next call runs the
                    // program again.
                    this.instructionsExecuted = true;
                }
            }
        }
    }
}
