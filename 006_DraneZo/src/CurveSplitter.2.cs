/*
 * Cuts a composite curve at a given length. Segments move one at a time from the front of
 * remaining into head until head's measure reaches length. The segment that crosses the limit is
 * taken back out of head, cut by the splitter bzfo picks for it, and its first part joins head.
 * The result is {head, remaining} once anything has moved, else {remaining} alone.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class CurveSplitter : gdq
{
	public override rtr[] Split(float length, rtr curve)
	{
		qih remaining = (qih)curve;
		bool split = false;
		qih head = (qih)remaining.__nfca292a56d1421a3b7cec285();
		List<rtr> list = new List<rtr>();
		if (head.__nd50c9421dc5d0dfd3e1c7694() < length)
		{
			while (remaining.__nae3d29fa9eff9c3e7a85b187() > 0)
			{
				rtr segment = remaining.__n87923ccd1c4f8e77d84c3e68(0);
				PointF pointF = segment.__nfb74b9a135f1131a1ad0204c();
				head.__nd446baac9234d51c48aeda7e(segment);
				if (head.__nd50c9421dc5d0dfd3e1c7694() >= length)
				{
					head.__n93f91cb0fce9db2fcac22065(head.__nae3d29fa9eff9c3e7a85b187() - 1);
					// Puts back the point read before the segment entered head, so the segment
					// goes back to remaining as it was.
					segment.__ncd6eef2e0cd31ea2ab2bc8a0(pointF);
					float rest = length - head.__nd50c9421dc5d0dfd3e1c7694();
					if (rest <= 0f)
					{
						break;
					}
					gdq splitter = bzfo.__n9e00077d81276284d56bf8fd(segment);
					rtr[] array = splitter.Split(rest, segment);
					// A single piece means the segment was not cut, so it stays at the front of
					// remaining.
					if (array.Length == 1)
					{
						break;
					}
					head.__nd446baac9234d51c48aeda7e(array[0]);
					remaining.__n93f91cb0fce9db2fcac22065(0);
					remaining.__n17a32e6890f0108bc077b6f1(0, array[1]);
					split = true;
					break;
				}
				remaining.__n93f91cb0fce9db2fcac22065(0);
				split = true;
			}
		}
		if (split)
		{
			list.Add(head);
		}
		list.Add(remaining);
		return list.ToArray();
	}
}
