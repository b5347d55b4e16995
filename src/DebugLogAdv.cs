/*
 * Collects Unity log messages into a capped console drawn on screen, which can be shown, hidden
 * and cleared. A lazily created instance that survives scene loads registers HandleLog as the log
 * callback while enabled. Each message is queued, the queue is cut to the cap, and the shared text
 * is rebuilt for OnGUI to draw. The queue and the text are static, so all instances share them.
 */
using UnityEngine;
using System.Collections;

public class DebugLogAdv : MonoBehaviour
{
	protected static DebugLogAdv instance;
	private Vector2 		scrollPos;
	public 	string 			output 	   = string.Empty;
	public 	string 			stack 	   = string.Empty;
	private	bool 			hidden 	   = true;
	/// <summary>
	/// Caps queue entries, not text lines: an exception uses two entries, its message and its stack
	/// trace.
	/// </summary>
	protected int			_maxLines  = 30;
	private static string 	myLog 	   = string.Empty;
	private static Queue 	myLogQueue = new Queue();
	
	public static DebugLogAdv Instance {
		get {
			if (instance == null){
				GameObject go = new GameObject("DebugLogAdv");
				
				instance = go.AddComponent<DebugLogAdv>();
				// Make it persists across scenes		
				DontDestroyOnLoad(go);
			}
			
			return instance;
		}
	}
		    
    public void Init( int maxLines ) {
		_maxLines = maxLines;
	}
	
	public void Init() {}
	
	void OnEnable()
    {
		Application.RegisterLogCallback(new Application.LogCallback(HandleLog));
    }
 
    void OnDisable ()
    {
		Application.RegisterLogCallback(null);
    }
     
    void HandleLog(string logString, string stackTrace, LogType type)
    {
    	
		output 		 = logString;
		stack 	 	 = stackTrace;
			
		string newString = "\n [" + type + "] : " + output;
        myLogQueue.Enqueue(newString);
        
        if (type == LogType.Exception) {
            newString = "\n" + stackTrace;
            myLogQueue.Enqueue(newString);
        }
        
        // Drops the oldest entries first; with a cap of 30 and 30 already queued, an exception
        // brings the count to 32 and two are removed.
        while (myLogQueue.Count > _maxLines){
        	myLogQueue.Dequeue();
		}
		
		// Rebuilt from scratch so that dropped entries also vanish from the drawn text.
		myLog = string.Empty;
        foreach(string mylog in myLogQueue) {
            myLog += mylog;
		}
    }
     
    void OnGUI()
    {
		if(!hidden){
			GUI.TextArea(new Rect(0,0,(Screen.width / 3),Screen.height), myLog);
			
			if (GUI.Button(new Rect(Screen.width - 100, 10, 80, 20), "Hide")){
				hide(true);
			}
			
			if (GUI.Button(new Rect(Screen.width - 100, 40, 80, 20), "Clear")){
				myLog = string.Empty;
				// The queue is emptied along with the text, or the next message would rebuild the
				// text with the old entries.
				while (myLogQueue.Count > 0){
        			myLogQueue.Dequeue();
				}
			}
		}
		else {
			if(GUI.Button(new Rect(Screen.width - 100, 10, 80, 20), "Show")){
				hide(false);
			}
		}		
    }
     
	/// <summary>
	/// Sets the log to either be shown or hidden
	/// </summary>
	/// <param name="shouldHide">
	/// A <see cref="System.Boolean"/> where true will hide the log
	/// </param>
	public void hide(bool shouldHide){
		hidden = shouldHide;
	}
}
