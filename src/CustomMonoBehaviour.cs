using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the windows and buttons that run BaseModifiers; updateModifiers advances each
/// registered one by the frame's time and drops it once finished.
/// </summary>
public class CustomMonoBehaviour : MonoBehaviour
{
    private List<BaseModifier> modifiers = new List<BaseModifier>();

    public void registerModifier(BaseModifier modifier)
    {
        modifiers.Add(modifier);
    }

    public void unregisterModifier(BaseModifier modifier)
    {
        modifiers.Remove(modifier);
    }

    public void clearModifiers()
    {
        modifiers.Clear();
    }

    public void updateModifiers()
    {
        foreach (BaseModifier modifier in modifiers.ToArray())
        {
            modifier.onUpdate(Time.deltaTime);
            if (modifier.isFinished())
            {
                modifiers.Remove(modifier);
            }
        }
    }
}
