using UnityEngine;

public class fan_script : MonoBehaviour
{
    public int koorFanX;
    public int koorFanY;
    public string arahFan;

    private Main_Script main;

    void Start()
    {
        main = GameObject.Find("Controller").GetComponent<Main_Script>();
        if (main.onLevelEditor)
        {
            gameObject.GetComponent<UIButtonMaxi>().SetValueChangedDelegate(klikFan);
        }
    }

    // editor: a click takes the fan off the ring
    void klikFan(IUIObject obj)
    {
        if (main.onLevelEditor && !main.startPlay && !main.modeRotate && !main.modePatroli)
        {
            main.fanInGame.Remove(gameObject.GetComponent<UIButtonMaxi>());
            Destroy(gameObject);
        }
    }

    // the first box (bom+, bom-, wood) in the fan's lane is blown along arahFan until something stops it
    public void blowItem(GameObject item, int y, int x, int type)
    {
        if (item == null)
        {
            return;
        }
        box_script box = item.GetComponent<box_script>();
        if (box == null || box.onblowing || box.animMoveItem != null || box.animIce != null)
        {
            return;
        }
        box.onblowing = true;
        box.blowMove = true;
        box.movingBox(item.GetComponent<UIButtonMaxi>(), y, x, arahFan);
    }
}
