/*
 * Gives an EZ button frame control and code animations, which run by index or by name.
 * playAnimCode picks an AnimCodeMaxi entry, or null when none matches. StartAnimCode then shows
 * the entry's first frame and adds the button to CodeAnimPump once. The pump calls StepAnimCode
 * with the elapsed time to move through the frames. When a non-looping animation ends, the button
 * leaves the pump before the complete delegate fires. gotoAndStop, StopAnim and OnDestroy all
 * leave the pump through StopAnimCode, and a second click delegate passes a stored int along with
 * the button.
 */
using UnityEngine;

// One code animation of a UIButtonMaxi: the frames shown one after another, frameTime seconds each.
[System.Serializable]
public class AnimCodeMaxi
{
    public string name;
    public int[] frames;
    public float frameTime = 0.1f;
    public bool loop;
}

// EZ button with Flash-like frame control (gotoAndStop) and code animations stepped by CodeAnimPump.
public class UIButtonMaxi : UIButton, IFrameAnimatable, IObjMaxi
{
    public int frameCount = 100;
    public AnimCodeMaxi[] AnimasiAnimCode;

    // used when an animation has no entry (or no frames): keep the current frame, then complete
    const float DEFAULT_ANIM_TIME = 0.3f;

    /// <summary>
    /// A null entry while animating is the missing-entry case: the current frame is held for
    /// DEFAULT_ANIM_TIME, then the animation completes.
    /// </summary>
    AnimCodeMaxi curAnimCode;
    int animPos;
    float animTimer;
    /// <summary>
    /// True exactly while registered with CodeAnimPump, so a restarted animation is not added twice
    /// and Remove is called only for a registered button.
    /// </summary>
    bool inPump;
    IFrameAnimatable nextIFA, prevIFA;

    MaxiValueChangedDelegate maxiDelegate;
    int maxiData;

    public IFrameAnimatable next_IFA
    {
        get { return nextIFA; }
        set { nextIFA = value; }
    }

    public IFrameAnimatable prev_IFA
    {
        get { return prevIFA; }
        set { prevIFA = value; }
    }

    // Name of the running code animation ("" when none, "#default" for a missing entry).
    public string AnimCodeName
    {
        get
        {
            if (!animating)
            {
                return "";
            }
            return curAnimCode != null ? curAnimCode.name : "#default";
        }
    }

    void Awake()
    {
        // a clone must not inherit the pump links of its original
        inPump = false;
        nextIFA = null;
        prevIFA = null;
        animating = false;
        curAnimCode = null;
    }

    protected override bool HasStateAnim
    {
        get { return false; }
    }

    #region --- Frames -------------------------------------------------
    public void gotoAndStop(int frame)
    {
        StopAnimCode();
        curFrame = frame;
    }

    public int GetCurrentFrame()
    {
        return curFrame;
    }

    public int getMaxFrame()
    {
        return frameCount;
    }
    #endregion

    #region --- Code animation -----------------------------------------
    public void playAnimCode(int index)
    {
        AnimCodeMaxi a = null;
        // A missing array or an out-of-range index leaves a null entry, which still animates as
        // the default and completes after 0.3 seconds.
        if (AnimasiAnimCode != null && index >= 0 && index < AnimasiAnimCode.Length)
        {
            a = AnimasiAnimCode[index];
        }
        StartAnimCode(a);
    }

    public void playAnimCode(string name)
    {
        AnimCodeMaxi a = null;
        if (AnimasiAnimCode != null)
        {
            for (int i = 0; i < AnimasiAnimCode.Length; i++)
            {
                // The first entry with a matching name wins; a later entry with the same name is
                // never played.
                if (AnimasiAnimCode[i] != null && AnimasiAnimCode[i].name == name)
                {
                    a = AnimasiAnimCode[i];
                    break;
                }
            }
        }
        StartAnimCode(a);
    }

    void StartAnimCode(AnimCodeMaxi a)
    {
        curAnimCode = a;
        animPos = 0;
        animTimer = 0f;
        // With no frames, the frame shown before the call stays as it is.
        if (HasFrames(a))
        {
            curFrame = a.frames[0];
        }
        animating = true;
        if (!inPump)
        {
            inPump = true;
            CodeAnimPump.Add(this);
        }
    }

    static bool HasFrames(AnimCodeMaxi a)
    {
        return a != null && a.frames != null && a.frames.Length > 0;
    }

    public void StepAnimCode(float deltaTime)
    {
        if (!inPump)
        {
            return;
        }
        // this == null catches a destroyed Unity object that the pump still steps.
        if (this == null || !animating)
        {
            StopAnimCode();
            return;
        }
        animTimer += deltaTime;
        if (!HasFrames(curAnimCode))
        {
            if (animTimer >= DEFAULT_ANIM_TIME)
            {
                AnimCodeDone();
            }
            return;
        }
        // The floor of 0.0001 keeps the while loop finite when frameTime is zero or negative.
        float ft = curAnimCode.frameTime > 0.0001f ? curAnimCode.frameTime : 0.0001f;
        // For example, with frames {3,4,5}, frameTime 0.1 and deltaTime 0.25, two steps run:
        // animPos becomes 2, curFrame 5, and 0.05 carries over. The next step reaches index 3, so
        // a non-looping animation stays on 5 and completes.
        while (animTimer >= ft)
        {
            animTimer -= ft;
            animPos++;
            if (animPos >= curAnimCode.frames.Length)
            {
                if (curAnimCode.loop)
                {
                    animPos = 0;
                }
                else
                {
                    animPos = curAnimCode.frames.Length - 1;
                    curFrame = curAnimCode.frames[animPos];
                    AnimCodeDone();
                    return;
                }
            }
            curFrame = curAnimCode.frames[animPos];
        }
    }

    void AnimCodeDone()
    {
        // Stopping first lets the complete delegate start a new animation without it being cleared
        // straight afterwards.
        StopAnimCode();
        FireAnimComplete();
    }

    // Stops the code animation without calling the complete delegate.
    void StopAnimCode()
    {
        animating = false;
        curAnimCode = null;
        if (inPump)
        {
            inPump = false;
            CodeAnimPump.Remove(this);
        }
    }

    public override void StopAnim()
    {
        StopAnimCode();
        base.StopAnim();
    }

    protected override void OnDestroy()
    {
        StopAnimCode();
        base.OnDestroy();
    }
    #endregion

    #region --- Maxi click delegate ------------------------------------
    public void SetValueChangedDelegateMaxi(MaxiValueChangedDelegate del, int data)
    {
        maxiDelegate = del;
        maxiData = data;
    }

    public void RemoveValueChangedDelegateMaxi()
    {
        maxiDelegate = null;
    }

    internal override void OnClick()
    {
        // Base click handling runs first, then the delegate receives this button and the value
        // stored by SetValueChangedDelegateMaxi.
        base.OnClick();
        if (maxiDelegate != null)
        {
            maxiDelegate(this, maxiData);
        }
    }
    #endregion
}
