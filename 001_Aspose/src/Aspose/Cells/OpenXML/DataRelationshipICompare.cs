/*
 * Orders relationships by the number at the end of their Id, so rId2 sorts before rId10 instead of
 * after it as plain text would.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Aspose.Cells.Drawing;
using Aspose.Cells.Zaldetor.Net;

namespace Aspose.Cells.OpenXML
{
	internal class DataRelationshipICompare : IComparer
	{
        public int Compare(Object obj1, Object obj2)
        {
            DataRelationship iv1 = (DataRelationship)obj1;
            DataRelationship iv2 = (DataRelationship)obj2;
            int a = iv1._intId;
            // The parsed number is cached in _intId on first use, and -1 means not yet parsed, so
            // an Id that parses to -1 is parsed again on every comparison.
            if (a == -1)
            {
                a = OpenXMLUtil.GetStringEndNumber(iv1.Id);
                iv1._intId = a;
            }
            int b = iv2._intId;
            if (b == -1)
            {
                b = OpenXMLUtil.GetStringEndNumber(iv2.Id);
                iv2._intId = b;
            }
            if (a > b)
            {
                return 1;
            }
            if (b > a)
            {
                return -1;
            }
            return 0;
        }
	}
}
