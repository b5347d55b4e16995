using UnityEngine;

// spring (arahExtraItem = jump direction), escalator (arahExtraItem = travel direction),
// portal (koorPortalX/Y = cell of the paired portal)
public class extraItems_script : MonoBehaviour
{
    public string arahExtraItem;
    public int koorPortalX;
    public int koorPortalY;
}
