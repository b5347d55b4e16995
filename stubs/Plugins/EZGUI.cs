// Stand-in for EZ GUI + SpriteManager 2 (sprites, UI controls, pointer input), written from this game's calls for the console Player.
using System.Collections.Generic;
using UnityEngine;

public struct POINTER_INFO
{
    public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, DRAG, RELEASE_OFF }

    /// <summary>
    /// The stub's pointer record carries only the event kind. EZ GUI's POINTER_INFO also carries
    /// the pointer's position, ray and hit data, so handlers here can read nothing but evt.
    /// </summary>
    public INPUT_EVENT evt;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);
public delegate void EZValueChangedDelegate(IUIObject obj);

public interface IUIObject
{
    GameObject gameObject { get; }
    Transform transform { get; }
    string name { get; }
}

public interface IUIListObject : IUIObject
{
}

public class EZTransition
{
}

public abstract class SpriteRoot : MonoBehaviour
{
    public Color color = Color.white;
    protected bool hidden;

    public Color Color
    {
        get { return color; }
        // Only stores the colour. In SpriteManager 2, setting a sprite's colour also recolours its
        // mesh.
        set { color = value; }
    }

    public virtual void Hide(bool tf)
    {
        // Only records the flag, which HitTest and the pointer calls read. In SpriteManager 2,
        // hiding a sprite also turns off its renderer.
        hidden = tf;
    }

    public bool IsHidden()
    {
        return hidden;
    }

    protected virtual void OnDestroy()
    {
    }
}

public abstract class SpriteBase : SpriteRoot
{
    public delegate void AnimCompleteDelegate(SpriteBase sprite);

    protected AnimCompleteDelegate animCompleteDelegate;
    protected bool animating;

    public void SetAnimCompleteDelegate(AnimCompleteDelegate del)
    {
        animCompleteDelegate = del;
    }

    public bool IsAnimating()
    {
        return animating;
    }

    public virtual void StopAnim()
    {
        animating = false;
    }

    public virtual void PlayAnim(int index)
    {
    }

    protected void FireAnimComplete()
    {
        AnimCompleteDelegate d = animCompleteDelegate;
        if (d != null)
        {
            d(this);
        }
    }
}

public abstract class AutoSpriteBase : SpriteBase
{
    public int curAnimIndex = -1;
    protected int curFrame;

    // Frame shown now (for the Player's view).
    public int FrameShown
    {
        get { return curFrame; }
    }

    // Selects animation `index` and shows its first frame; frames are not stepped in this stand-in.
    public override void PlayAnim(int index)
    {
        curAnimIndex = index;
        curFrame = 0;
    }

    public void SetCurFrame(int index)
    {
        if (curAnimIndex >= 0)
        {
            curFrame = index;
        }
    }
}

public class PackedSprite : AutoSpriteBase
{
}

public abstract class AutoSpriteControlBase : AutoSpriteBase, IUIObject
{
    protected EZValueChangedDelegate changeDelegate;
    protected EZInputDelegate inputDelegate;

    public virtual void SetValueChangedDelegate(EZValueChangedDelegate del)
    {
        changeDelegate = del;
    }

    public virtual void RemoveValueChangedDelegate(EZValueChangedDelegate del)
    {
        changeDelegate -= del;
    }

    public virtual void SetInputDelegate(EZInputDelegate del)
    {
        inputDelegate = del;
    }

    /// <summary>
    /// The world position is ignored; only the event kind reaches the input delegate.
    /// </summary>
    internal void SendInput(POINTER_INFO.INPUT_EVENT evt, Vector3 world)
    {
        if (inputDelegate == null)
        {
            return;
        }
        POINTER_INFO ptr = new POINTER_INFO();
        ptr.evt = evt;
        inputDelegate(ref ptr);
    }

    internal virtual void OnDrag(Vector3 world)
    {
    }

    // A tap released on the control.
    internal virtual void OnClick()
    {
        if (changeDelegate != null)
        {
            changeDelegate(this);
        }
    }
}

public class UIButton : AutoSpriteControlBase
{
    public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }

    public float stateAnimTime = 0.1f;

    /// <summary>
    /// Empty body: the requested state is ignored. EZ GUI's button switches to that state's
    /// appearance.
    /// </summary>
    public void SetControlState(CONTROL_STATE s)
    {
    }

    // Plain EZ buttons play a short state animation after a click; its end fires the anim-complete delegate.
    protected virtual bool HasStateAnim
    {
        get { return true; }
    }

    internal override void OnClick()
    {
        base.OnClick();
        if (HasStateAnim && this != null)
        {
            animating = true;
            EZDelayedCall.Do(this, stateAnimTime, StateAnimDone);
        }
    }

    void StateAnimDone()
    {
        animating = false;
        FireAnimComplete();
    }
}

public class UIListItem : UIButton, IUIListObject
{
}

public class UIListButton : UIListItem
{
}

public class UITextField : AutoSpriteControlBase
{
}

public class UISlider : AutoSpriteControlBase
{
    public float defaultValue;
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";
    float value;

    public float Value
    {
        get { return value; }
        set
        {
            this.value = value < 0f ? 0f : (value > 1f ? 1f : value);
            if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
            {
                scriptWithMethodToInvoke.Invoke(methodToInvoke, 0);
            }
        }
    }

    protected virtual void Start()
    {
        Value = defaultValue;
    }

    internal override void OnDrag(Vector3 world)
    {
        float left, width;
        if (EZInput.ColliderSpanX(this, out left, out width) && width > 0f)
        {
            Value = (world.x - left) / width;
        }
    }
}

public class UIScrollList : MonoBehaviour, IUIObject
{
    public bool touchScroll = true;
    public Vector2 viewableArea;
    public float itemSpacing = 100f;
    protected List<IUIListObject> items = new List<IUIListObject>();
    float scrollPos;
    Transform mover;

    Transform Mover
    {
        get
        {
            if (mover != null && mover.parent == transform)
            {
                return mover;
            }
            mover = null;
            foreach (GameObject go in EngineHost.AllGameObjects())
            {
                if (go.name == "Mover" && go.transform.parent == transform)
                {
                    mover = go.transform;
                    return mover;
                }
            }
            GameObject m = new GameObject("Mover");
            m.transform.parent = transform;
            m.transform.localPosition = new Vector3(0f, 0f, 0f);
            mover = m.transform;
            return mover;
        }
    }

    float Top
    {
        get { return viewableArea.y > 0f ? viewableArea.y / 2f - itemSpacing / 2f : 0f; }
    }

    float ScrollRange
    {
        get
        {
            float content = items.Count * itemSpacing;
            float r = content - viewableArea.y;
            return r > 0f ? r : 0f;
        }
    }

    public void AddItem(IUIListObject item)
    {
        if (item == null)
        {
            return;
        }
        items.Add(item);
        Transform t = item.transform;
        t.parent = Mover;
        t.localPosition = new Vector3(0f, Top - (items.Count - 1) * itemSpacing, 0f);
        ApplyScroll();
    }

    public void ClearList(bool destroy)
    {
        foreach (IUIListObject item in items)
        {
            Component c = item as Component;
            if (c == null)
            {
                continue;
            }
            if (destroy)
            {
                Destroy(c.gameObject);
            }
            else
            {
                c.transform.parent = null;
            }
        }
        items.Clear();
        scrollPos = 0f;
        ApplyScroll();
    }

    public void ScrollListTo(float pos)
    {
        scrollPos = pos < 0f ? 0f : (pos > 1f ? 1f : pos);
        ApplyScroll();
    }

    // Drag by dy world units (touchScroll): content follows the finger.
    public void ScrollBy(float dy)
    {
        float range = ScrollRange;
        if (range <= 0f)
        {
            return;
        }
        ScrollListTo(scrollPos + dy / range);
    }

    void ApplyScroll()
    {
        Transform m = Mover;
        m.localPosition = new Vector3(0f, scrollPos * ScrollRange, 0f);
    }

    // Is the world point inside the viewable area (always true when no area is set)?
    public bool InView(Vector3 world)
    {
        if (viewableArea.x <= 0f || viewableArea.y <= 0f)
        {
            return true;
        }
        Vector3 p = transform.position;
        return world.x >= p.x - viewableArea.x / 2f && world.x <= p.x + viewableArea.x / 2f
            && world.y >= p.y - viewableArea.y / 2f && world.y <= p.y + viewableArea.y / 2f;
    }
}

public abstract class UIPanelBase : MonoBehaviour, IUIObject
{
    public delegate void TransitionCompleteDelegate(UIPanelBase panel, EZTransition transition);

    public float bringInDuration = 10f;
    protected TransitionCompleteDelegate tempTransitionDelegate;
    EZDelayedCall running;
    EZTransition transition = new EZTransition();

    public bool IsTransitioning
    {
        get { return running != null && running.Running; }
    }

    // Host: how many bring-in transitions have started (look shows a looping panel).
    public int BringIns { get; private set; }

    public void AddTempTransitionDelegate(TransitionCompleteDelegate del)
    {
        tempTransitionDelegate += del;
    }

    /// <summary>
    /// EZ GUI plays the panel's bring-in transitions here. This stub plays none: it only waits
    /// bringInDuration seconds of unscaled time (10 by default), then TransitionDone hands the
    /// one-shot delegates the panel's single empty EZTransition.
    /// </summary>
    public virtual void BringIn()
    {
        if (running != null)
        {
            running.Cancel();
        }
        BringIns++;
        running = EZDelayedCall.Do(this, bringInDuration, TransitionDone);
    }

    void TransitionDone()
    {
        running = null;
        TransitionCompleteDelegate d = tempTransitionDelegate;
        tempTransitionDelegate = null;
        if (d != null)
        {
            d(this, transition);
        }
    }
}

public class UIPanel : UIPanelBase
{
}

public class SpriteText : MonoBehaviour
{
    public enum Anchor_Pos { Upper_Left, Middle_Center }

    public Anchor_Pos anchor = Anchor_Pos.Upper_Left;
    public float maxWidth;
    public string text = "";
    protected bool hidden;

    public string Text
    {
        get { return text; }
        // Only stores the string, and null becomes empty. EZ GUI's SpriteText also rebuilds its
        // text mesh.
        set { text = value ?? ""; }
    }

    /// <summary>
    /// Empty body, unlike EZ GUI, where the new character size rescales the text.
    /// </summary>
    public void SetCharacterSize(float size)
    {
    }

    public virtual void Hide(bool tf)
    {
        hidden = tf;
    }

    public bool IsHidden()
    {
        return hidden;
    }

    /// <summary>
    /// Empty body: both arguments are ignored and no font is loaded, unlike EZ GUI.
    /// </summary>
    public void SetFont(TextAsset fontDef, Material fontMat)
    {
    }
}

// Host hook: the Player feeds pointer events (world coordinates) here together with Input.SetMouse.
public static class EZInput
{
    static AutoSpriteControlBase pressed;
    static UIScrollList scrolling;
    static bool scrolled;
    static Vector3 downPos, lastPos;

    public static AutoSpriteControlBase HitTest(Vector3 world)
    {
        AutoSpriteControlBase best = null;
        float bestZ = float.MaxValue;
        foreach (GameObject go in EngineHost.AllGameObjects())
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            AutoSpriteControlBase c = go.GetComponent<AutoSpriteControlBase>();
            if (c == null || c.IsHidden() || !Contains(c, world))
            {
                continue;
            }
            UIScrollList list = OwnerList(go.transform);
            if (list != null && !list.InView(world))
            {
                continue;
            }
            float z = go.transform.position.z;
            if (z <= bestZ)
            {
                best = c;
                bestZ = z;
            }
        }
        return best;
    }

    public static void PointerDown(Vector3 world)
    {
        pressed = HitTest(world);
        downPos = lastPos = world;
        scrolled = false;
        scrolling = pressed != null ? OwnerList(pressed.transform) : ListAt(world);
        if (pressed != null)
        {
            pressed.SendInput(POINTER_INFO.INPUT_EVENT.PRESS, world);
        }
    }

    public static void PointerMove(Vector3 world)
    {
        if (scrolling != null && scrolling.touchScroll)
        {
            if (!scrolled && System.MathF.Abs(world.y - downPos.y) > 10f)
            {
                scrolled = true;
            }
            if (scrolled)
            {
                scrolling.ScrollBy(world.y - lastPos.y);
            }
        }
        lastPos = world;
        if (pressed == null || pressed.IsHidden())
        {
            return;
        }
        pressed.OnDrag(world);
        if (pressed != null)
        {
            pressed.SendInput(POINTER_INFO.INPUT_EVENT.DRAG, world);
        }
    }

    public static void PointerUp(Vector3 world)
    {
        AutoSpriteControlBase p = pressed;
        pressed = null;
        scrolling = null;
        if (p == null || p.IsHidden())
        {
            return;
        }
        bool over = !scrolled && HitTest(world) == p;
        p.SendInput(over ? POINTER_INFO.INPUT_EVENT.RELEASE : POINTER_INFO.INPUT_EVENT.RELEASE_OFF, world);
        if (over && p != null && !p.IsHidden())
        {
            p.OnClick();
        }
    }

    // World-space left edge and width of the control's BoxCollider (no rotation).
    public static bool ColliderSpanX(Component c, out float left, out float width)
    {
        left = width = 0f;
        BoxCollider bc = c.GetComponent<BoxCollider>();
        if (bc == null)
        {
            return false;
        }
        Vector3 s = WorldScale(c.transform);
        Vector3 p = c.transform.position;
        width = System.MathF.Abs(bc.size.x * s.x);
        left = p.x + bc.center.x * s.x - width / 2f;
        return true;
    }

    public static bool Contains(Component c, Vector3 world)
    {
        BoxCollider bc = c.GetComponent<BoxCollider>();
        if (bc == null || !bc.enabled)
        {
            return false;
        }
        Transform t = c.transform;
        Vector3 p = t.position;
        Vector3 s = WorldScale(t);
        float dx = world.x - p.x;
        float dy = world.y - p.y;
        float a = -t.eulerAngles.z * System.MathF.PI / 180f;
        float lx = dx * System.MathF.Cos(a) - dy * System.MathF.Sin(a);
        float ly = dx * System.MathF.Sin(a) + dy * System.MathF.Cos(a);
        float cx = bc.center.x * s.x, cy = bc.center.y * s.y;
        float hw = System.MathF.Abs(bc.size.x * s.x) / 2f, hh = System.MathF.Abs(bc.size.y * s.y) / 2f;
        return lx >= cx - hw && lx <= cx + hw && ly >= cy - hh && ly <= cy + hh;
    }

    static Vector3 WorldScale(Transform t)
    {
        float x = 1f, y = 1f, z = 1f;
        for (Transform p = t; p != null; p = p.parent)
        {
            Vector3 s = p.localScale;
            x *= s.x;
            y *= s.y;
            z *= s.z;
        }
        return new Vector3(x, y, z);
    }

    static UIScrollList OwnerList(Transform t)
    {
        for (Transform p = t.parent; p != null; p = p.parent)
        {
            UIScrollList l = p.GetComponent<UIScrollList>();
            if (l != null)
            {
                return l;
            }
        }
        return null;
    }

    static UIScrollList ListAt(Vector3 world)
    {
        foreach (GameObject go in EngineHost.AllGameObjects())
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            UIScrollList l = go.GetComponent<UIScrollList>();
            if (l != null && l.viewableArea.x > 0f && l.viewableArea.y > 0f && l.InView(world))
            {
                return l;
            }
        }
        return null;
    }
}
