using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the registered screens and calls UpdateUI on each when Player changes.
/// </summary>
public class SDUILogic
{
    private static SDUILogic mInstance;

    public static SDUILogic Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new SDUILogic();
            }
            return mInstance;
        }
    }

    private List<ISDUILogic> mListeners = new List<ISDUILogic>();

    public void RegisterNotify(ISDUILogic listener)
    {
        if (listener != null && !mListeners.Contains(listener))
        {
            mListeners.Add(listener);
        }
    }

    public void UnregisterNotify(ISDUILogic listener)
    {
        mListeners.Remove(listener);
    }

    public void NotifyUpdate(Player player)
    {
        // A copy, so a screen may register or unregister while being told.
        foreach (ISDUILogic listener in new List<ISDUILogic>(mListeners))
        {
            listener.UpdateUI(player);
        }
    }
}
