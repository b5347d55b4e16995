using UnityEngine;

public class fan_script : MonoBehaviour
{
    public int koorFanX;
    public int koorFanY;
    public string arahFan;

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
