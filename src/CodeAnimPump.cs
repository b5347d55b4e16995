using UnityEngine;
using System.Collections;

public class CodeAnimPump : MonoBehaviour {
	static CodeAnimPump instance;
	protected static IFrameAnimatable head, cur; // chain start element and cursor
	// options
	protected static bool 	USE_DELTATIME=false;
	public static float 	animationPumpInterval = 0.004f;
	
	protected static bool 	pumpAnimCodeIsRunning;
	protected static bool 	pumpAnimCodeIsDone = true; //must be "true" for a chance!
	
	// properties:
	public static bool animOnPauseMode { // usage: toggle between pause mode and timeScale=0 mode
		get{ return USE_DELTATIME; }
		set{ USE_DELTATIME = value; }}
		
	#region ---  Start, Awake, Destroy: ----------------------
	public bool IsRunning { get {return pumpAnimCodeIsRunning; } }
	void Awake() {
		instance = this;
		DontDestroyOnLoad(this);
	}
	
	#endregion

	#region ---  Pause: -------------------------------------------
	void OnApplicationPause(bool paused) {}
			
	#endregion
	
	#region ---  Code Animation: -------------------------------------

	public void StartAnimCodeAnimationPump () { // Chain as CoRoutine
		if (!pumpAnimCodeIsRunning) {
			pumpAnimCodeIsRunning = true;
			StartCoroutine(PumpAnimCodeStarter());}
	}

	protected IEnumerator PumpAnimCodeStarter () { // make sure its really stopped
		while (!pumpAnimCodeIsDone) { yield return null;}
		StartCoroutine(AnimationAnimCodePump());
	}

	public static void StopAnimCodeAnimationPump () {
	}

	protected IEnumerator AnimationAnimCodePump () { // the CoRoutine
		pumpAnimCodeIsDone=false;
		while (pumpAnimCodeIsRunning) {
			yield return null;
			
		    cur = head;
			while (cur != null) {
				IFrameAnimatable next = cur.next_IFA; // to be safe when removing current, use next here!
				cur.StepAnimCode(Time.deltaTime);
				
				cur = next;
				next = null;
			}
			cur=null;
			
			StartCoroutine(AnimationAnimCodePump());
			break;
		} // while running
		pumpAnimCodeIsDone=true;
	}

	public static CodeAnimPump Instance {
		get {
			if (instance==null) {
				GameObject go = new GameObject("AnimCodePump");
				// usage: MonoSingelton.Instance.StartAnimCodeAnimationPump
				instance=(CodeAnimPump)go.AddComponent(typeof(CodeAnimPump)); }
			return instance; }}

	public void OnDestroy() {
		instance=null;
		Destroy(gameObject);} // not  needed - but clean
	
	public static void Add(IFrameAnimatable s) { // head is the chain's first element
		if(head!=null) {
			s.next_IFA=head;
			head.prev_IFA=s;
			head=s;}
		else{
			head=s;
			Instance.StartAnimCodeAnimationPump();}}
			// using instance method is same like spawning thru MonoSingeleton
		
	public static void Remove(IFrameAnimatable s) {
		
		if(head==s) {head=s.next_IFA;if(head==null) StopAnimCodeAnimationPump();}
		else if(s.next_IFA!=null) {s.prev_IFA.next_IFA=s.next_IFA; s.next_IFA.prev_IFA=s.prev_IFA;}
		else if(s.prev_IFA!=null) { s.prev_IFA.next_IFA=null;}
		s.next_IFA=null;
		s.prev_IFA=null;}
		
	#endregion

}
