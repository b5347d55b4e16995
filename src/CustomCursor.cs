/*
 * Draws a loaded texture as the mouse cursor through the immediate-mode GUI; the static state lets
 * any code pick or hide it, and nothing is drawn until a texture has been chosen.
 */
using UnityEngine;
using System.Collections;

public class CustomCursor : MonoBehaviour
{
	static Texture2D normalCursor;
	static Texture2D normalCursor1;
	static  Texture2D leftCursor;
	static  Texture2D rightCursor;
	static  Texture2D upCursor;
	static  Texture2D downCursor;
	static  Texture2D upDownCursor;
	static  Texture2D leftRightCursor;	
	static Texture2D itemCursor;
	static Texture2D itemCursor1;
	static Texture2D talkCursor;
	static Texture2D zoomCursor;
	static Texture2D mgCursor;
	static Texture2D helpCursor;
	static Texture2D cursor;

	static bool hideCursor;
	static float size = 40;

	void Awake()
	{		
		StartCoroutine(LoadCursor());
	}
	void Start() 
	{
		
	}

	/// <summary>
	/// normalCursor stays null until this request finishes, so selecting index 0 before then stores
	/// null and draws nothing until it is selected again.
	/// </summary>
	IEnumerator LoadCursor()
	{
		WWW www = new WWW("file://" + Application.dataPath + "/StreamingAssets/" + "UsedCursor/" + "cursor2" + ".png");
		yield return www;
		normalCursor = www.texture;
	}

	public static void HideCursor(bool hide){
		hideCursor = hide;
	}
	
	public static bool HideCursor(){
		return hideCursor;
	}
	
	
	public static void SetCurrentCursor (int idx)
	{	
		Cursor.visible = false;
		switch (idx) {
		case 0:
			cursor = normalCursor;
			break;
		}
	}
	
	void OnGUI()
	{

		if (cursor != null && !hideCursor)
			GUI.DrawTexture(new Rect(Input.mousePosition.x, Screen.height - Input.mousePosition.y, (int)size, (int)size), cursor);
	}
}
