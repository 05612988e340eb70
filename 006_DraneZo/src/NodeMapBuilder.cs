/// <summary>
/// Groups items into buckets keyed by a computed value. BuildNodeMap resolves the tree path through
/// BigNumberHelper.exch and the skip-page path through dpxd. It then runs a NodeMapVisitor over
/// them and returns the dictionary that the visitor fills. For each key it receives, ProcessItem
/// mixes the key with a running counter, normalises the result and adds the key to the ObjectSet
/// stored under it.
/// </summary>
internal static class NodeMapBuilder {
    internal static System.Collections.Generic.Dictionary<ScriptValue2, ObjectSet> BuildNodeMap(Context6 document, ContextState structElem, ScriptValue2 skipPagePath, ScriptValue2 treePath, bool removedValuesOnly)
    {
        var pageIndexKey = BigNumberHelper.exch(treePath, structElem);
        var resultDic = new System.Collections.Generic.Dictionary<ScriptValue2, ObjectSet>();
        var skipPages = skipPagePath.dpxd(structElem, EvalFlags.Resolve, null);
        new NodeMapVisitor(document, resultDic, skipPages, pageIndexKey, removedValuesOnly).Execute();

        return resultDic;
    }
    private sealed class NodeMapVisitor : StreamWorker {
        private readonly Context6 document;
        private readonly System.Collections.Generic.Dictionary<ScriptValue2, ObjectSet> resultDic;
        private readonly IColorMixer treePath;
        private readonly bool removedValuesOnly;
        private ulong counter;
        /// <summary>
        /// One array is reused on every call, so Mix receives the same two-element array each time
        /// with new contents.
        /// </summary>
        private readonly ScriptValue2[] arguments = new ScriptValue2[2];
        public NodeMapVisitor(Context6 document, System.Collections.Generic.Dictionary<ScriptValue2, ObjectSet> resultDic, ResolvedSymbol pagesArray, IColorMixer treePath, bool removedValuesOnly) : base(document, pagesArray, 0) {
            this.document = document;
            this.resultDic = resultDic;
            this.treePath = treePath;
            this.removedValuesOnly = removedValuesOnly;
        }
        protected override void ProcessItem(ScriptValue2[] path, ScriptValue2 key) {
            // The counter, passed as the second argument, must stay below uint.MaxValue; reaching
            // it calls ThrowHelper2.ThrowNotAllowed.
            if (this.counter >= uint.MaxValue){
                ThrowHelper2.ThrowNotAllowed(this.document.fiuc(), null);
            }
            this.arguments[0] = key;
            this.arguments[1] = (ScriptValue2) this.counter;
            var treeKey = this.treePath.Mix(ScriptValue2.dpwy, this.arguments);
            // With removedValuesOnly, any CachedNumber for which IsWhole holds becomes
            // CachedNumber.Zero, so results 3 and 7 share one bucket, and other results are kept
            // as they are. Otherwise the result goes through Checks.gaps.
            var newKey = this.removedValuesOnly ? (treeKey is CachedNumber nm && nm != null && nm.IsWhole() ? CachedNumber.Zero : treeKey) : Checks.gaps(treeKey);
            // A bucket is created on first use, so each computed key appears once in the
            // dictionary.
            if (!this.resultDic.TryGetValue(newKey, out var listOfPages)){
                this.resultDic[newKey] = listOfPages = new ObjectSet(this.document, 0, 0);
            }
            listOfPages.grwr(key);
            this.counter++;
        }
    }
}
