/*
 * Base ScriptableObject for deals; its default Init does nothing and it reports itself as
 * inactive.
 */
using UnityEngine;

public class DealBase : ScriptableObject
{
    public virtual void Init()
    {
    }

    public virtual bool IsCurrentlyActive()
    {
        return false;
    }
}
