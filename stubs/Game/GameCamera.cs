// Stand-in for the game's player camera component; its transform is where the player looks from.
using UnityEngine;

public class GameCamera : MonoBehaviour
{
    public static GameCamera instance;

    public void Awake()
    {
        instance = this;
    }

    public void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
