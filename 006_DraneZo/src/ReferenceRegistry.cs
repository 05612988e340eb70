/*
 * A process-wide registry that interns NullableText values by their text, seeded with Empty and
 * Null. ToArray returns a copy of everything interned so far.
 */
using System;

internal sealed class ReferenceRegistry
{
	private static ReferenceRegistry m_Instance;
	private readonly System.Collections.Generic.List<NullableText> m_fontCacheList;
	private ReferenceRegistry()
	{
		m_fontCacheList = new System.Collections.Generic.List<NullableText>()
		{
			NullableText.Empty, NullableText.Null
		};
	}

	private static readonly object S_Lock = new object();
	internal static ReferenceRegistry GetInstance()
	{
		// Double-checked locking: the second null test inside the lock stops two threads from both
		// creating an instance.
		if (m_Instance == null)
		{
			var s_Lock = ReferenceRegistry.S_Lock;
			var lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(s_Lock, ref lockTaken);
				if (m_Instance == null)
					m_Instance = new ReferenceRegistry();
			}
			finally
			{
				if (lockTaken)
					System.Threading.Monitor.Exit(s_Lock);
			}
		}
		return m_Instance;
	}

	public NullableText Intern(NullableText newAssetInfo)
	{
		var key = newAssetInfo.GetText();
		// Texts are compared with string.Equals, so two null texts match. An existing entry is
		// returned in place of the new one.
		var index = m_fontCacheList.Find(delegate(NullableText assetInfo) { return string.Equals(assetInfo.GetText(), key); });
		if (index != null) return index;
		m_fontCacheList.Add(newAssetInfo);
		return newAssetInfo;
	}

	internal NullableText[] ToArray()
	{
		return m_fontCacheList.ToArray();
	}
}
