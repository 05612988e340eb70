using System;
using Aspose.Cells.IO;
using Aspose.Cells.Saving;
using Aspose.Cells.Drawing;
using Aspose.Cells.MsoDrawing;
using Aspose.Cells.Utility;
using Aspose.Cells.Pivot;
using Aspose.Cells.Zaldetor.Net;

namespace Aspose.Cells.OpenXML
{
	internal class DataRelationship
	{
        internal string Uri;
        internal string OriginId;

        internal string Id;
        /// <summary>
        /// Stays -1 until DataRelationshipICompare caches the number parsed from Id.
        /// </summary>
        internal int _intId = -1;
        internal string Type;
        internal string Target;
        internal string TargetMode;
        internal int RefImageIndex;
        internal byte[] Data;
        internal bool IsRead;
        internal AbstractRefImage Bse;
        internal DataRelationship()
        {
            this.Id = null;
            this.Type = null;
            this.Target = null;
            this.TargetMode = null;
            this.RefImageIndex = -1;
        }
        /// <summary>
        /// With addRef set and Bse present, the referenced image's count rises by one before the
        /// index is returned.
        /// </summary>
        internal int GetRefImageIndex(bool addRef)
        {
            if(addRef && Bse!=null)
            {
                Bse.IncreaseRefCount(1);
            }
            return RefImageIndex; 
        }
        internal DataRelationship(String id, String type, String target, String targetMode)
        {
            this.Id = id;
            this.Type = type;
            if (targetMode != null && targetMode.Equals("External") && target != null && target.Length > 3 && target[1] == ':' && (target[2] == '/' || target[2] == '\\') &&
            (target[0] >= 'a' && target[0] <= 'z' || target[0] >= 'A' && target[0] <= 'Z'))
            {
                target = "file:///" + target;
            }
            this.Target = target;
            this.TargetMode = targetMode;
        }
	}
}
