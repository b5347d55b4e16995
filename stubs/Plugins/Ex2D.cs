// Stand-in for ex2D (exSprite and its namespaces), written from this game's calls for the console Player.
using UnityEngine;

public class exSprite : MonoBehaviour
{
    public float width = 100f;
    public float height = 100f;

    void Awake()
    {
        // ex2D sprites carry their own renderer; the game swaps textures through it
        if (GetComponent<Renderer>() == null)
        {
            gameObject.AddComponent<Renderer>();
        }
    }
}

namespace ex2D
{
}

namespace ex2D.Math
{
}

namespace ex2D.Fx
{
}
