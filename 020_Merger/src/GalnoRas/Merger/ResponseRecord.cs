/*
 * Holds an options block, a position and a label, each read and written through a pair of
 * same-named overloads. Only the options block is created in the constructor; position starts at 0
 * and label at null.
 */
namespace GalnoRas.Merger
{
    class ResponseRecord
    {
        private OptionsBlock options;
        private long position;
        private string label;

        public ResponseRecord()
        {
            this.options = new OptionsBlock();
        }

        public OptionsBlock Options()
        {
            return this.options;
        }

        /// <summary>
        /// The setter accepts null, so Options() may return null afterwards.
        /// </summary>
        public void Options(OptionsBlock value)
        {
            this.options = value;
        }

        public long Position()
        {
            return this.position;
        }

        public void Position(long value)
        {
            this.position = value;
        }

        public string Label()
        {
            return this.label;
        }

        public void Label(string value)
        {
            this.label = value;
        }
    }
}
