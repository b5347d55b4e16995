// Stand-in for the Unity engine (UnityEngine): Transform (2D: rotation about z), written for this project's console Player.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal Vector3 lpos;
        [NonSerialized] internal Vector3 leuler;
        [NonSerialized] internal Vector3 lscale = Vector3.one;
        [NonSerialized] internal Transform par;
        [NonSerialized] internal readonly List<Transform> kids = new List<Transform>();

        internal struct World
        {
            public double x, y, z, rx, ry, rz, sx, sy, sz;
        }

        internal static double Norm(double a)
        {
            a %= 360.0;
            if (a < 0)
            {
                a += 360.0;
            }
            if (a >= 360.0)
            {
                a -= 360.0;
            }
            return a;
        }

        static float NormF(float a)
        {
            float r = a % 360f;
            if (r < 0)
            {
                r += 360f;
            }
            if (r >= 360f)
            {
                r -= 360f;
            }
            return r;
        }

        internal static void SinCos(double deg, out double s, out double c)
        {
            double a = Norm(deg);
            if (a == 0) { s = 0; c = 1; }
            else if (a == 90) { s = 1; c = 0; }
            else if (a == 180) { s = 0; c = -1; }
            else if (a == 270) { s = -1; c = 0; }
            else
            {
                double r = a * Math.PI / 180.0;
                s = Math.Sin(r);
                c = Math.Cos(r);
            }
        }

        /// <summary>
        /// Composes only the parent's z rotation into positions and simply adds Euler angles per
        /// axis. Unity composes full 3D rotations, so results differ from Unity once a parent has
        /// an x or y rotation.
        /// </summary>
        internal World GetWorld()
        {
            World w;
            if (par == null)
            {
                w.x = lpos.x; w.y = lpos.y; w.z = lpos.z;
                w.rx = leuler.x; w.ry = leuler.y; w.rz = leuler.z;
                w.sx = lscale.x; w.sy = lscale.y; w.sz = lscale.z;
                return w;
            }
            World p = par.GetWorld();
            double lx = lpos.x * p.sx, ly = lpos.y * p.sy, lz = lpos.z * p.sz;
            SinCos(p.rz, out double s, out double c);
            w.x = p.x + (c * lx - s * ly);
            w.y = p.y + (s * lx + c * ly);
            w.z = p.z + lz;
            w.rx = p.rx + leuler.x; w.ry = p.ry + leuler.y; w.rz = p.rz + leuler.z;
            w.sx = p.sx * lscale.x; w.sy = p.sy * lscale.y; w.sz = p.sz * lscale.z;
            return w;
        }

        public Vector3 position
        {
            get
            {
                if (par == null)
                {
                    return lpos;
                }
                World w = GetWorld();
                return new Vector3((float)w.x, (float)w.y, (float)w.z);
            }
            set
            {
                if (par == null)
                {
                    lpos = value;
                    return;
                }
                World p = par.GetWorld();
                double dx = value.x - p.x, dy = value.y - p.y, dz = value.z - p.z;
                SinCos(-p.rz, out double s, out double c);
                double lx = c * dx - s * dy, ly = s * dx + c * dy;
                lpos = new Vector3((float)(p.sx != 0 ? lx / p.sx : lx), (float)(p.sy != 0 ? ly / p.sy : ly), (float)(p.sz != 0 ? dz / p.sz : dz));
            }
        }

        public Vector3 localPosition
        {
            get { return lpos; }
            set { lpos = value; }
        }

        public Vector3 eulerAngles
        {
            get
            {
                if (par == null)
                {
                    return new Vector3(NormF(leuler.x), NormF(leuler.y), NormF(leuler.z));
                }
                World w = GetWorld();
                return new Vector3((float)Norm(w.rx), (float)Norm(w.ry), (float)Norm(w.rz));
            }
            set
            {
                if (par == null)
                {
                    leuler = value;
                    return;
                }
                World p = par.GetWorld();
                leuler = new Vector3((float)(value.x - p.rx), (float)(value.y - p.ry), (float)(value.z - p.rz));
            }
        }

        public Vector3 localEulerAngles
        {
            get { return new Vector3(NormF(leuler.x), NormF(leuler.y), NormF(leuler.z)); }
            set { leuler = value; }
        }

        public Vector3 localScale
        {
            get { return lscale; }
            set { lscale = value; }
        }

        public Transform parent
        {
            get { return par; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == par)
            {
                return;
            }
            for (Transform t = p; t != null; t = t.par)
            {
                if (t == this)
                {
                    Debug.LogError("SetParent: cannot parent a transform to its own child");
                    return;
                }
            }
            bool was = Engine.IsLive(go) && go.activeInHierarchy;
            World w = GetWorld();
            string oldKey = root.go.sceneKey;
            if (par != null)
            {
                par.kids.Remove(this);
            }
            par = p;
            if (p != null)
            {
                p.kids.Add(this);
            }
            else
            {
                go.sceneKey = oldKey;
            }
            if (worldPositionStays)
            {
                position = new Vector3((float)w.x, (float)w.y, (float)w.z);
                eulerAngles = new Vector3((float)w.rx, (float)w.ry, (float)w.rz);
                if (p == null)
                {
                    lscale = new Vector3((float)w.sx, (float)w.sy, (float)w.sz);
                }
                else
                {
                    World pw = p.GetWorld();
                    lscale = new Vector3((float)(pw.sx != 0 ? w.sx / pw.sx : w.sx), (float)(pw.sy != 0 ? w.sy / pw.sy : w.sy), (float)(pw.sz != 0 ? w.sz / pw.sz : w.sz));
                }
            }
            bool now = Engine.IsLive(go) && go.activeInHierarchy;
            if (was && !now)
            {
                Engine.DeactivateTree(go);
            }
            else if (!was && now)
            {
                Engine.ActivateTree(go);
            }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.par != null)
                {
                    t = t.par;
                }
                return t;
            }
        }

        /// <summary>
        /// Adds the angles to the stored local Euler angles. Unity's Rotate turns in the object's
        /// own space by quaternion, so the two agree only for turns about z alone.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            leuler = new Vector3(leuler.x + xAngle, leuler.y + yAngle, leuler.z + zAngle);
        }
    }
}
