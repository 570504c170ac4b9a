/*
 * Keeps a single persistent UnitySingleton: the Instance getter finds or creates one on demand,
 * and Awake keeps the first one and destroys later duplicates.
 */
using UnityEngine;

public class UnitySingleton : MonoBehaviour
{
    private static UnitySingleton instance;
 
    public static UnitySingleton Instance
    {
        get
        {
            // Lazy lookup: an existing scene object is reused before a new named GameObject is
            // created.
            if (instance == null)
            {
                instance = FindObjectOfType<UnitySingleton>();
                 
                if (instance == null)
                {
                    GameObject go = new GameObject();
                     
                    go.name = typeof(UnitySingleton).Name;
                     
                    instance = go.AddComponent<UnitySingleton>();
                }
            }
            return instance;
        }
    }
 
    public virtual void Awake()
    {
        if(instance == null || instance == this)
        {
            Debug.Log("This Will Get Called One Time Only, No Matter What Happens");
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            // Destroys the whole duplicate GameObject, including any other components on it.
            Destroy(this.gameObject);
        }
    }
}
