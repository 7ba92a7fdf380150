/*
 * Holds one lazily created instance reached through sInstance and has no other members.
 */
using UnityEngine;

public class VersionManager
{
    private static VersionManager instance = null;

    public static VersionManager sInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new VersionManager();
            }
            return instance;
        }
    }
    
}
