using UnityEngine;

// On the beam (LineRenderer) of a laser. line1/line2 are the beam ends set by Main_Script when the lasers go on.
// The beam stops at the first box, wall, guard or prisoner in its lane (objekCol/objekPos);
// the swine inside the lit part is burnt (not during the first 2 s after switching on: justOn).
public class laserCheck : MonoBehaviour
{
    public Vector3 line1;
    public Vector3 line2;
    public Vector3 objekPos;
    public bool onCek;
    public GameObject objekCol;

    private Main_Script main;

    void Start()
    {
        GameObject controller = GameObject.Find("Controller");
        if (controller != null)
        {
            main = controller.GetComponent<Main_Script>();
        }
    }

    void Update()
    {
        if (main == null || !main.laserOn || main.stopcek || !main.startPlay || main.map == null)
        {
            return;
        }
        float dx = line2.x - line1.x, dy = line2.y - line1.y;
        float len = Mathf.Sqrt(dx * dx + dy * dy);
        if (len < 1f)
        {
            return;
        }
        dx /= len;
        dy /= len;
        bool vertikal = Mathf.Abs(dy) > Mathf.Abs(dx);
        int lane = vertikal ? main.checkMatrix(line1.x, "x") : main.checkMatrix(line1.y, "y");
        if (lane < 0 || lane >= (vertikal ? main.p : main.l))
        {
            return;
        }

        // first obstacle seen from the emitter
        float stop = len;
        objekCol = null;
        objekPos = new Vector3(line1.x + dx * 2000f, line1.y + dy * 2000f, line1.z);
        int n = vertikal ? main.l : main.p;
        for (int s = 0; s < n; s++)
        {
            int y = vertikal ? (dy > 0 ? main.l - 1 - s : s) : lane;
            int x = vertikal ? lane : (dx > 0 ? s : main.p - 1 - s);
            int t = main.map[y, x];
            if (t == 1 || t == 2 || t == 3 || t == 7 || t == 8 || t == 9 || t == 16 || t == 17 || t == 18 || t == 19 || t == -18)
            {
                Vector3 c = main.emptyObj[y, x].transform.position;
                stop = (c.x - line1.x) * dx + (c.y - line1.y) * dy - 64f;
                objekCol = main.mapObj[y, x];
                objekPos = c;
                break;
            }
        }
        if (stop < 0f)
        {
            stop = 0f;
        }
        GetComponent<LineRenderer>().SetPosition(1, new Vector3(line1.x + dx * stop, line1.y + dy * stop, line1.z));

        if (main.justOn || main.lose || main.next || main.isTransporting)
        {
            return;
        }
        Vector3 sw = main.swine.transform.position;
        float along = (sw.x - line1.x) * dx + (sw.y - line1.y) * dy;
        float side = Mathf.Abs((sw.x - line1.x) * dy - (sw.y - line1.y) * dx);
        if (side < 40f && along > 0f && along < stop)
        {
            burn();
        }
    }

    private void burn()
    {
        onCek = true;
        objekCol = main.swine.gameObject;
        objekPos = main.swine.transform.position;
        main.swineCaught("terpanggang");
        main.SC.playEs_Uap();
    }
}
