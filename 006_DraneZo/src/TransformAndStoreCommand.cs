/*
 * Takes a key, a data segment and a bounds array from the context. When the data is non-empty, it
 * checks the bounds, wraps the data in an ImageFrame2 of the bounded width and height, and stores
 * a SymbolItem under the key. The symbol goes into a symbol table held in the current scope, and
 * that table is created if it is absent. Empty data leaves everything untouched, and Process
 * returns true either way.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class TransformAndStoreCommand : FontSubsetter4 {
    private bool initialized = false;
    /// <summary>
    /// initialized is false in every fresh instance, so this constructor always sets allowedTypes;
    /// the serialization constructor does not call InitializeAllowedTypes.
    /// </summary>
    public TransformAndStoreCommand() {
        bool needsInitialization = !initialized;
        if (needsInitialization) {
            InitializeAllowedTypes();
            initialized = true;
        }
    }
    public TransformAndStoreCommand(SerializationInfo info, StreamingContext streamingContext) {
    }
    private void InitializeAllowedTypes() {
        allowedTypes = new Type[]{typeof(PayloadNode2), typeof(TextSegment2), typeof(IntegerValue6), typeof(ConfigTable)};
    }
    public override string GetKindName() {
        return StringDecoder2.GetString(1580233164);
    }
    public override bool Process(ExecutionContext context) {
        ArrayNode bounds;
        ConfigTable symbols;
        ConfigTable scope = context.__n47b0497eb5bbeb3d80c36688();
        int left, bottom, right, top;
        IntegerValue6 key = context.PeekSsp();
        TextSegment2 data = context.PeekAbei();
        bounds = context.PeekAnb();
        ImageFrame2 frame;
        ArrayNode content;
        SymbolItem symbol;
        bool hasData = data.Size() > 0;
        if (hasData) {
            // Only six- or ten-element bounds pass; any other length goes to
            // ProtocolMessage.SendError.
            bool wrongLength = bounds.anrl != 6 && !(bounds.anrl == 10);
            if (wrongLength) {
                ProtocolMessage.SendError(context, new LabelProvider12());
            }
            // Only the first six elements are read, in this order: origin x and y, then left,
            // bottom, right and top.
            int originX = bounds.__n439abba4d6ce865f95ff8a16(0);
            int originY = bounds.__n439abba4d6ce865f95ff8a16(1);
            left = bounds.__n439abba4d6ce865f95ff8a16(2);
            bottom = bounds.__n439abba4d6ce865f95ff8a16(3);
            right = bounds.__n439abba4d6ce865f95ff8a16(4);
            top = bounds.__n439abba4d6ce865f95ff8a16(5);
            bool inverted = right < left || top < bottom;
            if (inverted) {
                ProtocolMessage.SendError(context, new LabelProvider12());
            }
            // For bounds [0, 0, 10, 20, 50, 80] this gives a frame 40 wide and 60 high.
            int width = right - left;
            int height = top - bottom;
            // An identity matrix and a decode array of [1, 0] go into the frame together with the
            // single data source.
            ArrayNode matrix = new ArrayNode(new double[]{1d, 0d, 0d, 1d, 0d, 0d}, context.__neca8efd5b52613aca6521353());
            ProtocolMessage[] sources = new ProtocolMessage[]{data};
            ArrayNode decode = new ArrayNode(new int[]{1, 0}, context.__neca8efd5b52613aca6521353());
            frame = new ImageFrame2(true, width, height, 1, matrix, sources, decode, true, IsOutlineFont(context));
            ProtocolMessage[] items = new ArgumentHandler[]{frame};
            content = new ArrayNode(items, context.__neca8efd5b52613aca6521353());
            content.Disable();
            symbols = scope.GetChildTable(StringDecoder2.GetString(1580228849));
            bool missing = symbols == null;
            if (missing) {
                symbols = new ConfigTable(context.__neca8efd5b52613aca6521353());
                scope.SetEntry(StringDecoder2.GetString(1580228849), (ProtocolMessage)symbols);
            }
            string name = scope.__nb112e5f19f3caa3d706f93a2(StringDecoder2.GetString(1580233181));
            // The symbol's name is read from the scope under a key from StringDecoder2, and
            // key.ToInt32() supplies its numeric id.
            symbol = new SymbolItem(key.ToInt32(), name, (float)originX, (float)originY, (float)left, (float)bottom, (float)right, (float)top, content);
            symbols.SetEntry((ProtocolMessage)key, (ProtocolMessage)symbol);
            // The frame gets the symbol as its observer only after the symbol is stored in the
            // table.
            frame.SetObserver(symbol);
        }
        return true;
    }
}
