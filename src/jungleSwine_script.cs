using UnityEngine;

// On the swine. A guard wolf's sight (the BoxCollider of its second sprite, stretched ahead of it at play) that reaches the
// swine in plain view (not behind a box or wall, not inside the cardboard box) discovers it: the wolf stops and looks
// (alertOff when that ends starts the chase along cariJalurPengejaran's path, saveNextMove adds each later step), and the
// enemy-alert music plays. The wolf's body touching the swine catches it (failed): the level is lost. A trail the wolf
// cannot follow (a jump, a teleport, a blocked cell) ends its chase in wolf_script (failChase).
public class jungleSwine_script : MonoBehaviour
{
    private Main_Script main;

    void Start()
    {
        GameObject controller = GameObject.Find("Controller");
        if (controller != null)
        {
            main = controller.GetComponent<Main_Script>();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        cekWolf(other);
    }

    void OnTriggerStay(Collider other)
    {
        cekWolf(other);
    }

    private void cekWolf(Collider other)
    {
        if (main == null || !main.startPlay || main.stopcek || main.lose || main.next || main.isTransporting || main.koorSwineX == -1 || main.koorSwineY == -1)
        {
            return;
        }
        wolf_script wolf = other.GetComponentInParent<wolf_script>();
        if (wolf == null)
        {
            return;
        }
        UIButtonMaxi[] spr = wolf.GetComponentsInChildren<UIButtonMaxi>();
        BoxCollider[] box = wolf.GetComponentsInChildren<BoxCollider>();
        if (spr.Length > 1 && other == spr[1].GetComponent<BoxCollider>())
        {
            if (!wolf.discovered && main.detecting && inSight(wolf))
            {
                discover(wolf);
            }
        }
        else if (box.Length > 1 && other == box[1])
        {
            SaveValue.Instance.checkRequired(SaveValue.Instance.IDAch[15]); //ketahuan penjaga
            wolf.failed();
        }
    }

    // same row or column as the wolf, nothing that hides the swine in between
    private bool inSight(wolf_script wolf)
    {
        int wy = main.checkMatrix(wolf.transform.position.y, "y");
        int wx = main.checkMatrix(wolf.transform.position.x, "x");
        int sy = main.koorSwineY, sx = main.koorSwineX;
        if (main.map[sy, sx] == 8 || (wy != sy && wx != sx))
        {
            return false;
        }
        int dy = sy > wy ? 1 : (sy < wy ? -1 : 0), dx = sx > wx ? 1 : (sx < wx ? -1 : 0);
        for (int y = wy + dy, x = wx + dx; (y != sy || x != sx) && y >= 0 && y < main.l && x >= 0 && x < main.p; y += dy, x += dx)
        {
            int t = main.map[y, x];
            if (t == 1 || t == 2 || t == 3 || t == 7 || t == 8 || t == 9 || t == 18 || t == 19 || t == -18)
            {
                return false;
            }
        }
        return true;
    }

    // the wolf stops its patrol, looks (alertOff then chases) and the alert music plays
    private void discover(wolf_script wolf)
    {
        wolf.discovered = true;
        wolf.blhPatroli = false;
        wolf.StopAllCoroutines();
        if (wolf.animWolf != null)
        {
            wolf.animWolf.Stop();
            wolf.animWolf = null;
        }
        main.detecting = false;
        main.invisibleSwine = false;
        wolf.cariJalurPengejaran();
        UIButtonMaxi spr = wolf.GetComponent<UIButtonMaxi>();
        spr.SetAnimCompleteDelegate(wolf.alertOff);
        spr.playAnimCode("diam");
        main.SC.playAlert();
        if (SaveValue.Instance.MUSIC && main.Enemy_Alert != null && !main.Enemy_Alert.isPlaying)
        {
            main.Enemy_Alert.volume = SaveValue.Instance.MusicVolume / 1.67f;
            main.Enemy_Alert.Play();
            if (main.BGM_Game != null)
            {
                main.BGM_Game.volume = 0;
            }
        }
    }
}
