    /// <summary>
    /// Wraps one dsg engine that the constructor creates and configures. Its three loader and
    /// resolver slots are exposed through get/set pairs that forward straight to engine calls. The
    /// gcj handler is kept only on the host.
    /// </summary>
    internal sealed class EngineHost
    {
        private readonly dsg engine;
        private gcj handler;

        public EngineHost()
        {
            // The engine comes from nzj.dnpf() and is configured here. So these settings are
            // already in place before any caller reaches it through GetEngine or the slot
            // accessors.
            engine = dsg.bcaw(nzj.dnpf());
            engine.bbzy((rn)1);
            engine.bcaa(true);
            engine.bbzp(new axs());
        }

        public IFontLoader GetPrimary()
        {
            IFontLoader returnValue = engine.bbzr();
            return returnValue;
        }

        public void SetPrimary(IFontLoader value)
        {
            engine.bbzs(value);
        }

        public IQueryResolver GetSecondary()
        {
            IQueryResolver returnValue = engine.bbzt();
            return returnValue;
        }

        public void SetSecondary(IQueryResolver value)
        {
            engine.bbzu(value);
        }

        public IFontLoader GetTertiary()
        {
            IFontLoader returnValue = engine.bbzv();
            return returnValue;
        }

        public void SetTertiary(IFontLoader value)
        {
            engine.bbzw(value);
        }

        public gcj GetHandler()
        {
            return handler;
        }

        /// <summary>
        /// The handler is only stored in this field and never passed to the engine.
        /// </summary>
        public void SetHandler(gcj value)
        {
            handler = value;
        }

        internal dsg GetEngine()
        {
            return engine;
        }
    }
