/*
 * Looks up a full-version purchase link for a free build, stores it in the global defines, then
 * destroys its own object. Every outcome of the request sets UD_UPDATE_LINK_BUY, so later runs of
 * the check skip the request while that flag stays true.
 */
using UnityEngine;
using System.Collections;

public class GetLink : MonoBehaviour
{
	private string linkValue = string.Empty;
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(WaitAutorunAMoment());
		DontDestroyOnLoad(this.gameObject);
	}
	
	IEnumerator WaitAutorunAMoment() {
		// Resuming at frame end lets the Start and Update calls of the first frame run before the
		// flags are read.
		yield return new WaitForEndOfFrame();
		
		if(Katalog_GlobalDefines.Instance.IS_FREE_VERSION && !Katalog_GlobalDefines.Instance.UD_UPDATE_LINK_BUY)
			StartCoroutine(getLinkFullVersion());
		else if(!Katalog_GlobalDefines.Instance.IS_FREE_VERSION)
			KillMe();
		else if(Katalog_GlobalDefines.Instance.UD_UPDATE_LINK_BUY)
			KillMe();
	}
	
	IEnumerator getLinkFullVersion()
	{ 	
				
		WWWForm wwwSQL = new WWWForm();
					
		wwwSQL.AddField("Task","getLink");
		wwwSQL.AddField("KeyName",Katalog_GlobalDefines.Instance.PRODUCT_NAME);
		wwwSQL.AddField("Store",Katalog_GlobalDefines.Instance.STORE_NAME);
		
		WWW wwwReturnSQL = new WWW(Katalog_GlobalDefines.Instance.GET_LINK_URL,wwwSQL);
		
		yield return wwwReturnSQL;
		
		if(wwwReturnSQL.error != null) 
		{	
			Katalog_GlobalDefines.Instance.UD_UPDATE_LINK_BUY = true;
			KillMe();
		}
		else if(wwwReturnSQL.text == "none" || wwwReturnSQL.text == string.Empty)
		{	
			Katalog_GlobalDefines.Instance.UD_UPDATE_LINK_BUY = true;
			KillMe();
		}
		else
		{	
			
			linkValue = wwwReturnSQL.text;
			
			Katalog_GlobalDefines.Instance.UD_UPDATE_LINK_BUY = true;
			Katalog_GlobalDefines.Instance.LINK_BUY_FULL = linkValue;
			
			KillMe();
		}
	}
	
	private void KillMe() {
		Destroy(this.gameObject);
		Resources.UnloadUnusedAssets();
	}
}
