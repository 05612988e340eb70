/*
 * Keeps a stack of item scopes and checks their keys against a resource set's cfin map. It is
 * active only for a non-null set whose cfir() passes.
 */
using System.Collections.Generic;

internal sealed class ResourceScopeStack
{
    private bool m_IsActive;
    private ResourceSet m_Resources;
    private List<ItemArrayProvider> m_Scopes = new List<ItemArrayProvider>();

    public ResourceScopeStack(ResourceSet resources)
    {
        if (resources != null)
        {
            if (resources.cfir())
            {
                m_Resources = resources;
                m_IsActive = true;
                return;
            }
        }
        m_IsActive = false;
    }

    public ResourceSet GetResources()
    {
        return m_Resources;
    }

    public bool IsActive()
    {
        return m_IsActive;
    }

    public void Push(ItemArrayProvider scope)
    {
        m_Scopes.Add(scope);
    }

    public void Pop()
    {
        m_Scopes.RemoveAt(m_Scopes.Count - 1);
    }

    /// <summary>
    /// Call only when IsActive is true, because m_Resources is null otherwise. An empty map returns
    /// true; otherwise scopes are scanned from the top down, and the first present non-null key
    /// returns false.
    /// </summary>
    public bool HasNoConflicts()
    {
        if (m_Resources.cfin().Count == 0)
        {
            return true;
        }
        for (int i = m_Scopes.Count - 1; i >= 0; i--)
        {
            foreach (ResourceReference2 reference in m_Scopes[i].GetItems())
            {
                if (reference != null && m_Resources.cfin().ContainsKey(reference.Key()))
                {
                    return false;
                }
            }
        }
        return true;
    }
}
