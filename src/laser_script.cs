using UnityEngine;

// laser emitter on the ring; arahLaser = beam direction, laserX/laserY = the border cell in front of it
public class laser_script : MonoBehaviour
{
    public string arahLaser;
    public int laserX;
    public int laserY;
}
