/// <summary>
/// Writes drawing output. It toggles writing, tracks style, font, tags and depth, and emits paths,
/// text, clips, images and transforms.
/// </summary>
internal 
    interface IContentWriter3 
        :IStyleObserver, System.IDisposable {
        bool IsEnabled() ;
        void SetEnabled(bool  enabled) ;
        IContentStream Style() ;
        void Style(IContentStream  stream) ;
        IRasterSource CurrentFont() ;
        bool HasContent() ;
        int Indent() ;
        int Depth() ;
        /// <summary>
        /// Save takes no argument but Restore takes an int level, so the two do not form a plain
        /// push and pop.
        /// </summary>
        void Save() ;
        void Restore(int  level) ;
        void Reset() ;
        /// <summary>
        /// OpenTags reads or takes a whole Stack of IMatrixTransform, and GetTagCount reports a
        /// count beside it.
        /// </summary>
        System.Collections.Generic.Stack<IMatrixTransform> OpenTags() ;
        void OpenTags(System.Collections.Generic.Stack<IMatrixTransform>  tags) ;
        int GetTagCount() ;
        ITextState Resources() ;
        IStyleState Transform() ;
        IPathBuilder6 Path() ;
        DrawingSurface Pattern() ;
        IIndexedStore Cursor() ;
        void BeginPath() ;
        void ClosePath() ;
        void Stroke() ;
        void Fill() ;
        /// <summary>
        /// Text, group, layer, clip, fill and table each have a Begin and an End method; paths have
        /// BeginPath and ClosePath but no EndPath.
        /// </summary>
        void BeginText() ;
        void EndText() ;
        void BeginGroup() ;
        void EndGroup() ;
        void BeginLayer() ;
        void EndLayer() ;
        void BeginClip() ;
        void SetClip(bool  evenOdd) ;
        void EndClip() ;
        /// <summary>
        /// Translate, Rotate and Scale take no arguments; only SetMatrix takes numbers, the six
        /// values a to f of a 2D affine matrix.
        /// </summary>
        void Translate() ;
        void Rotate() ;
        void Scale() ;
        void SetMatrix(float  a,float  b,float  c,float  d,float  e,float  f) ;
        void BeginFill() ;
        void EndFill() ;
        void DrawPath(IFlowState  path) ;
        void FillPath(IFlowState  path) ;
        /// <summary>
        /// FillPath and SetFont each have an overload that adds an IByteValue.
        /// </summary>
        void FillPath(IFlowState  path,IByteValue  opacity) ;
        void ClipPath(IFlowState  path) ;
        void BeginTable() ;
        void EndTable() ;
        void MoveTo(float  x,float  y) ;
        void CurveTo(float  x1,float  y1,float  x2,float  y2,float  x3,float  y3) ;
        void LineTo(float  x,float  y) ;
        void AddRect(float  x,float  y,float  width,float  height) ;
        void DrawImage(IElement  element,abac  image) ;
        void Offset(float  dx,float  dy) ;
        void SetFont(IRasterSource  font) ;
        void SetFont(IRasterSource  font,IByteValue  size) ;
        void DrawSpan(IDrawingScope  scope) ;
        void WriteText(string  text) ;
        void Flush() ;
    }
