/*
 * Keeps a single avatar sprite list alive across scene loads; each later copy destroys its own
 * GameObject.
 */
using UnityEngine;

public class AvtaarCollection : MonoBehaviour
{
    public static AvtaarCollection instance;
    public Sprite[] avtaars;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != instance)
        {
            Destroy(this.gameObject);
        }
    }

}
