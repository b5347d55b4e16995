using UnityEngine;

// spring (arahExtraItem = jump direction), escalator (arahExtraItem = travel direction),
// portal (koorPortalX/Y = cell of the paired portal)
public class extraItems_script : MonoBehaviour
{
    public string arahExtraItem;
    public int koorPortalX;
    public int koorPortalY;

    private Main_Script main;

    void Start()
    {
        main = GameObject.Find("Controller").GetComponent<Main_Script>();
        if (main.onLevelEditor)
        {
            gameObject.GetComponent<UIButtonMaxi>().SetValueChangedDelegate(klikItem);
        }
    }

    // editor: in rotate mode a spring or escalator turns 90 degrees (the angles loadItem gives each direction);
    // otherwise a click takes the piece off the board
    void klikItem(IUIObject obj)
    {
        if (!main.onLevelEditor || main.startPlay || main.modePatroli)
        {
            return;
        }
        UIButtonMaxi me = gameObject.GetComponent<UIButtonMaxi>();
        if (main.modeRotate)
        {
            string[] arah = null;
            if (main.springInGame.Contains(me))
            {
                arah = new string[] { "atas", "kiri", "bawah", "kanan" };
            }
            else if (main.escalatorInGame.Contains(me))
            {
                arah = new string[] { "kanan", "atas", "kiri", "bawah" };
            }
            if (arah != null)
            {
                transform.Rotate(0, 0, 90);
                arahExtraItem = arah[(Mathf.RoundToInt(transform.eulerAngles.z) / 90) % 4];
            }
            return;
        }
        main.getKolom = (int)(Mathf.Abs(transform.position.y - main.yLatarNow) / 128);
        main.getBaris = (int)(Mathf.Abs(transform.position.x + main.xLatarNow) / 128);
        main.map[main.getKolom, main.getBaris] = 0;
        main.mapObj[main.getKolom, main.getBaris] = null;
        main.springInGame.Remove(me);
        main.portalInGame.Remove(me);
        main.escalatorInGame.Remove(me);
        Destroy(gameObject);
    }
}
