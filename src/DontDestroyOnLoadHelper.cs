/*
 * Keeps the first awakened instance alive across scene loads; any later instance destroys itself
 * on wake.
 */
using UnityEngine;

public class DontDestroyOnLoadHelper : MonoBehaviour
{
    /// <summary>
    /// Static, so shared by every instance.
    /// </summary>
    private static bool created = false;

    void Awake()
    {
        if (!created)
        {
            //Create the singleton
            DontDestroyOnLoad(this.gameObject);
            created = true;
        }
        else
        {
            DestroyImmediate(this.gameObject);
        }
    }
}
