using UnityEngine;

// laser emitter on the ring; arahLaser = beam direction, laserX/laserY = the border cell in front of it
public class laser_script : MonoBehaviour
{
    public string arahLaser;
    public int laserX;
    public int laserY;

    private Main_Script main;

    void Start()
    {
        main = GameObject.Find("Controller").GetComponent<Main_Script>();
        if (main.onLevelEditor)
        {
            gameObject.GetComponent<UIButtonMaxi>().SetValueChangedDelegate(klikLaser);
        }
    }

    // editor: a click takes the laser off the ring
    void klikLaser(IUIObject obj)
    {
        if (main.onLevelEditor && !main.startPlay && !main.modeRotate && !main.modePatroli)
        {
            main.laserInGame.Remove(gameObject.GetComponent<UIButtonMaxi>());
            Destroy(gameObject);
        }
    }
}
