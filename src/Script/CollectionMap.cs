/*
 * Keeps one persistent table mapping level ids to collection ids. The first instance to wake
 * becomes the shared one and survives scene loads, and later copies are destroyed.
 */
using UnityEngine;

public class CollectionMap : MonoBehaviour
{
    public int[] levelIdsToCollectionIds;

    private static CollectionMap instance;
    private static CollectionMap Instance
    {
        get
        {
            return instance;
        }
        set
        {
            if ( null == instance )
            {
                instance = value;
                DontDestroyOnLoad( value.gameObject );
            }
            else
            {
                DestroyImmediate( value.gameObject );
            }
        }
    }

    // Instance the instance. When Unity instance this gameObject.
    void Awake()
    {
        Instance = this;
    }

    public static int getCollectionID( int levelID )
    {
        // Level ids start at 1, so level 1 reads index 0; a stored value of 0 or less maps to
        // collection 1.
        return Instance.levelIdsToCollectionIds[ levelID - 1 ] <= 0 ?
            1 : Instance.levelIdsToCollectionIds[ levelID - 1 ];
    }
}
