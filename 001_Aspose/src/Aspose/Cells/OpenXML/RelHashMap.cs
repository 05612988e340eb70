/*
 * Holds one part's relationships keyed by their id, either kept from input or newly numbered.
 * RelEntryWriter later writes these relationships out.
 */
namespace  Aspose.Cells.OpenXML {
    using Aspose.Cells.Internal.Porting;
    using Aspose.Cells;
    using System.Collections;

    internal class RelHashMap {
        /// <summary>
        /// Keys are relationship id strings, and values are DataRelationship objects.
        /// </summary>
        internal Hashtable Map;
        /// <summary>
        /// Next number to probe for an automatic id. It starts at 1 and only ever increases.
        /// </summary>
        private int Id = 1;
        internal RelHashMap() {
            Map = new Hashtable();
        }

        internal int Count {
            get {
                return Map.Count;
            }
        }

        internal void AddKept(DataRelationship s) {
            Map.Add(s.Id, s);
        }

        /// <summary>
        /// When bit 0 of skipFlag is set, only the first volatileDependencies relationship is
        /// dropped, and any later ones are kept.
        /// </summary>
        internal void AddKept(ArrayList list, int skipFlag) {
            bool skip = (skipFlag & 1) != 0;
            foreach (DataRelationship s in list) {
                if (skip && s.Type == "http://schemas.openxmlformats.org/officeDocument/2006/relationships/volatileDependencies") {
                    skip = false;
                    continue;
                }
                Map.Add(s.Id, s);
            }
        }

        internal void AddKept(Hashtable list) {
            foreach (string key in list.Keys) {
                Map.Add(key, list[key]);
            }
        }

        /// <summary>
        /// Uses the caller's id. A duplicate id makes Hashtable.Add throw.
        /// </summary>
        internal DataRelationship Add(string rid, string type, string target, string targetMode) {
            DataRelationship rel = new DataRelationship(rid, type, target, targetMode);
            Map.Add(rid, rel);
            return rel;
        }

        /// <summary>
        /// Probes "rId" plus Id until it finds a free key. Id is not advanced after use, so the
        /// next call retries that number first. Example: with rId1 and rId2 kept, the first call
        /// takes rId3.
        /// </summary>
        internal DataRelationship Add(string type, string target, string targetMode) {
            string rid = null;
            while (true) {
                rid = "rId" + PalFormatter.IntToStr(Id);//the Id never changes again by arbitrary output, more important, its number is calcable(just count the rels).
                if (Map[rid] == null) break;
                Id++;
            }
            DataRelationship rel = new DataRelationship(rid, type, target, targetMode);
            Map.Add(rid, rel);
            return rel;
        }

        internal DataRelationship Add(string type, string target) {
            return Add(type, target, null);
        }

        /// <summary>
        /// Builds a map whose single relationship has the fixed id "rId1".
        /// </summary>
        internal static RelHashMap CreateOneRel(string relType, string target, string targetMode) {
            DataRelationship rel = new DataRelationship("rId1", relType, target, targetMode);
            var map = new RelHashMap();
            map.AddKept(rel);
            return map;
        }
    }
}
