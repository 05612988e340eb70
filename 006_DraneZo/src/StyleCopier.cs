/*
 * Copies a render context's box style values onto the session canvas state, converting two length
 * values to floats in the fjbd unit. Each setter fetches the canvas state anew, and only the first
 * value is computed with the session.
 */
using System;

internal static class StyleCopier
{
	public static void CopyBoxStyle(IRenderingSession session, IRenderContext3 context)
	{
		session.GetCanvas().__na864c0fef8a67118ad370fb3().__nb11232c8146c660990740f7f(context.GetBox().__nd22796b214188bb967bcbd8d(session));
		session.GetCanvas().__na864c0fef8a67118ad370fb3().__n5ccb98c5b6cb4ed615c0824d(context.GetBox().__nab51a83b2196b6094dff0bf1());
		session.GetCanvas().__na864c0fef8a67118ad370fb3().__n4d0936110f3f22f8e87cb5eb((float)context.GetBox().__n6859159fa19cf1a398dc710f().ckui(Unit.fjbd));
		session.GetCanvas().__na864c0fef8a67118ad370fb3().__n3c9209a223499bd7a8093df4(context.GetBox().__na73e1490e43d6b26447aae9e());
		session.GetCanvas().__na864c0fef8a67118ad370fb3().__nb006c0784fd7e5bf23eacefa(context.GetBox().__n43aafb58b8f32dd312693725());
		session.GetCanvas().__na864c0fef8a67118ad370fb3().__na9362b341d9f796317cada73((float)context.GetBox().__nda534bcf8683c32e0f8603bf().ckui(Unit.fjbd));
		// The canvas gets null when every entry of the float array is within 0.001 of zero, e.g.
		// {0, 0.0005, 0, 0}. An empty array also passes TrueForAll and so gives null, a null array
		// is passed on as null, and any larger entry passes the array itself.
		if (context.GetBox().__nacd5ae8faeb99fc5bf716ef6() != null)
		{
			float[] margins = context.GetBox().__nacd5ae8faeb99fc5bf716ef6();
			if (Array.TrueForAll(margins, (float value) => Math.Abs(value) < 0.001))
			{
				session.GetCanvas().__na864c0fef8a67118ad370fb3().__n5bc50b61a6795b0db1770181(null);
			}
			else
			{
				session.GetCanvas().__na864c0fef8a67118ad370fb3().__n5bc50b61a6795b0db1770181(context.GetBox().__nacd5ae8faeb99fc5bf716ef6());
			}
		}
		else
		{
			session.GetCanvas().__na864c0fef8a67118ad370fb3().__n5bc50b61a6795b0db1770181(context.GetBox().__nacd5ae8faeb99fc5bf716ef6());
		}
	}
}
