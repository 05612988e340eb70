namespace DraneZo {
    /// <summary>Load option for loading an  XPS document.</summary>
    public sealed class XpsLoadOptions : LoadOptions, IPipelineOptions {
        /// <summary>
        /// Defaults to 100. The setter stores any value, including zero or negative values.
        /// </summary>
        private int batchSize = 100;
        
        /// <summary>Constructor</summary>
        public XpsLoadOptions() {
            this.hgvs = DraneZo.LoadFormat.XPS;
        }
        
        /// <summary>Gets or sets batch size for rasterization of Xps.</summary>
        public int BatchSize {
            get {
                return this.batchSize;
            }
            set {
                this.batchSize = value;
            }
        }
    }
}
