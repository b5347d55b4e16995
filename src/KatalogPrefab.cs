/*
 * Builds an in-game catalogue panel, with two helpers: a base class that finds or creates one
 * shared component of a type, and a loader that downloads a texture and dispatches it as a
 * "loaded" event. KatalogPrefab is driven from Update by the step counter urut. It waits until
 * showKatalog is set, then either checks the server and downloads the product file or goes
 * straight to building the list. Next it loads the product data and fills the scroll list with
 * news products. Finally it sizes the input blocker. A failed server check adds a
 * connection-problem notice under Maximize_Katalog, and tapping an item can play a sound before
 * doKlikTombolLink handles it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

///////////////////////
public abstract class Singletone<T> : EventDispatcher where T : MonoBehaviour
{
    /////////////////////////////////////////////////
    private static T _instance = null;
    /// <summary>
    /// The first access searches the scene with FindObjectOfType and otherwise creates a new
    /// GameObject named after the type, for example "KatalogPrefab". A destroyed Unity object
    /// compares equal to null, so after destruction the next access searches again.
    /// </summary>
    public static T instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = GameObject.FindObjectOfType(typeof(T)) as T;
                if(_instance == null)
                {
                    _instance = new GameObject().AddComponent<T>();
                    _instance.gameObject.name = _instance.GetType().Name;
                }
            }
            return _instance;
        }
    }
    /////////////////////////////////////////////////
    public static bool IsDestroyed
    {
        // Reads only the cached field and never searches the scene, so this is true before the
        // first access to instance as well as after destruction.
        get
        {
            if (_instance == null)
                return true;
            return false;
        }
    }
    /////////////////////////////////////////////////
    protected Singletone()
    {

    }
}
///////////////////////
public class WWWTextureLoader : EventDispatcher
{
    /////////////////////////////////////////////////
    private string _url;
    /////////////////////////////////////////////////
    public static WWWTextureLoader Create()
    {
        // Every call creates a separate GameObject, and nothing here destroys it.
        return new GameObject("WWWTextureLoader").AddComponent<WWWTextureLoader>();
    }
    public void LoadTexture(string url)
    {
        _url = url;
        // The coroutine runs up to its first yield right away, so the WWW request is built from
        // this url before any later call can overwrite _url.
        StartCoroutine(LoadCoroutin());
    }
    private IEnumerator LoadCoroutin()
    {
        WWW www = new WWW(_url);
        yield return www;
        dispatch("loaded", www.texture);
    }
}
///////////////////////
public class KatalogPrefab : Katalog_Base 
{
    public AudioSource audioSFX;
    public GameObject scrollManager;
    public UIButtonMaxi blockInput;
    public TextAsset boldTextAsset;
    public Material boldMaterial;
    
    /// <summary>
    /// Static, so every instance shares it; Update shows or hides scrollManager to match it.
    /// </summary>
    public static bool showKatalog = false;
    public static bool newNotification = false;

    private Katalog_UIMenu uiMenu;
    /// <summary>
    /// Step counter read by Update: 0 goes to 50, which waits for showKatalog, then 60. From 60 it
    /// goes either to -1, waiting for the download, or to 80. The download path continues 70, 71,
    /// 80; after 80 come 90 and 100.
    /// </summary>
    private int urut;
    private int maxProduk;
    private UIScrollList scrollList;
    
    private List<SpriteText> tx_textField01 = new List<SpriteText>();
    private List<SpriteText> tx_textField02 = new List<SpriteText>();
    private List<SpriteText> tx_textField03 = new List<SpriteText>();
    private List<UIListButton> bt_productLink = new List<UIListButton>();

    private string pathCommon = "Maximize_Katalog/KatalogPrefab/";
    
	////////////////////////////////////////////
	public override IEnumerator connectToSQL()
	{
		yield return StartCoroutine(base.connectToSQL());

		// 0 means no problem, 1 means there was no wwwReturnSQL, and 2 means the request reported
		// an error; getErrorStatus turns this code into the notice text.
		int errorStatus = 0;
		
		if (wwwReturnSQL != null)
		{
			if (wwwReturnSQL.error == null)
			{
				//-------------------------
				StartCoroutine( DownloadProductFile(wwwReturnSQL.text));
			}
			else
				errorStatus = 2;
		}
		else
			errorStatus = 1;
		
		if (errorStatus > 0)
		{
			// The notice is made only once; if one already exists, its text is left unchanged.
			if (conProblem == null)
			{
				conProblem = Instantiate(Resources.Load("Maximize_Katalog/ConnectionProblem", typeof(SpriteText))) as SpriteText;
				if (!showKatalog) conProblem.Hide(true);
				conProblem.name = "ConnectionProblem";
				conProblem.Text = getErrorStatus(errorStatus);
				conProblem.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
				conProblem.transform.parent = GameObject.Find("Maximize_Katalog").transform;
				conProblem.transform.localPosition = new Vector3(25f, -30f, -5f);
			} 
		}
	}
	////////////////////////////////////////////
	public override IEnumerator DownloadProductFile(string newHashCode)
	{
		yield return StartCoroutine(base.DownloadProductFile(wwwReturnSQL.text));
		
		// Moves urut off -1, where Update has been idling, so loading continues from step 70.
		urut = 70;
	}
	////////////////////////////////////////////
    private void initPanelManager()
    {
        // Empties the list before items are added.
        scrollList = GameObject.Find("Maximize_Katalog/ScrollManager").GetComponent<UIScrollList>();
        scrollList.ClearList(true);
        
        //-- Aktifkan produk sesuai dengan flag News
        for (int i = 0; i < Katalog_GameSaveLoad._StoreAppData.productList.Length; i++)
        {
            // Only products flagged productNews are shown.
            if (Katalog_GameSaveLoad._StoreAppData.productList[i].productNews)
            {
                dataProducts.Add(Katalog_GameSaveLoad._StoreAppData.productList[i]);
            maxProduk++;
        }
        }
        	
        // With no news products nothing more is built, but Update still goes on to step 90.
        if (maxProduk == 0)
            return;
            
        if (!showKatalog)
        {
            if (scrollManager.activeInHierarchy)
                scrollManager.SetActive(false);
        }
        
        for(int i = 0; i < maxProduk; i++)
        {
            bt_productLink.Add(Instantiate(Resources.Load(pathCommon + "Product", typeof(UIListButton))) as UIListButton);
            // The unique name lets the GameObject.Find paths below reach this item's own child
            // objects.
            bt_productLink[i].name = "product_" + i.ToString();
            bt_productLink[i].SetValueChangedDelegate(klikTombolLink);
            tx_textField01.Add(GameObject.Find(bt_productLink[i].name + "/_TextField01").GetComponent<SpriteText>());
            // The first two characters are a style prefix, so "B|Title" shows "Title" in the bold
            // font and any other prefix stays regular. Each caption needs at least two characters,
            // or Substring throws ArgumentOutOfRangeException.
            tx_textField01[i].Text = dataProducts[i].textField01.Substring("R|".Length);
            if (dataProducts[i].textField01.Substring(0, "R|".Length) == "B|")
            {
                tx_textField01[i].SetFont(boldTextAsset, boldMaterial);
            }
            tx_textField02.Add(GameObject.Find(bt_productLink[i].name + "/_TextField02").GetComponent<SpriteText>());
            tx_textField02[i].Text = dataProducts[i].textField02.Substring("R|".Length);
            if (dataProducts[i].textField02.Substring(0, "R|".Length) == "B|")
            {
                tx_textField02[i].SetFont(boldTextAsset, boldMaterial);
            }
            tx_textField03.Add(GameObject.Find(bt_productLink[i].name + "/_TextField03").GetComponent<SpriteText>());
            tx_textField03[i].Text = dataProducts[i].textField03.Substring("R|".Length);
            if (dataProducts[i].textField03.Substring(0, "R|".Length) == "B|")
            {
                tx_textField03[i].SetFont(boldTextAsset, boldMaterial);
            }
            // Two-line layout: when the second caption is not empty, field 1 moves up 5, field 2
            // down 8.5 and field 3 down 6. For example, a field 1 at y = 0 ends at y = 5.
            if (tx_textField02[i].Text != string.Empty)
            {
                tx_textField01[i].transform.localPosition = new Vector3(tx_textField01[i].transform.localPosition.x, tx_textField01[i].transform.localPosition.y + 5f, tx_textField01[i].transform.localPosition.z);
                tx_textField02[i].transform.localPosition = new Vector3(tx_textField02[i].transform.localPosition.x, tx_textField02[i].transform.localPosition.y - 8.5f, tx_textField02[i].transform.localPosition.z);
                tx_textField03[i].transform.localPosition = new Vector3(tx_textField03[i].transform.localPosition.x, tx_textField03[i].transform.localPosition.y - 6f, tx_textField03[i].transform.localPosition.z);
            }
            // products and judulGambar grow in step with index i, and each new entry starts as
            // "none" until CekGambarDlu runs.
            products.Add(GameObject.Find(bt_productLink[i].name + "/_ProductImage").GetComponent<exSprite>());
            judulGambar.Add("none");
            
            scrollList.AddItem(bt_productLink[i]);
        }
        
        CekGambarDlu();
    }
    ////////////////////////////////////////////
    private void init()
    {
        
    }
    ////////////////////////////////////////////
    void Update()
    {
        switch (urut)
        {
            case 0:
                init();
                urut = 50;
                break;
                
            case 60:
                if (buildSaveStructure)
                {
                    // urut becomes -1, so Update does nothing until DownloadProductFile sets 70.
                    // If the connection check fails, urut stays at -1 and the list is not built.
                    StartCoroutine(connectToSQL());

                    urut = -1; 
                }
                else
                    urut = 80;
                
                break;
				
			case 70:
			    loadDataProducts();
			    urut = 71;
			    break;
                
            case 71:
                // Polled every frame until loading reports done.
                if (isLoadDone())
                {
                    removeAllUnidentifiedData();
                    
                    buildSaveStructure = false;
                    
                    urut = 80;
                }
            	break;
                
            case 80:
                initPanelManager();
                scrollList.ScrollListTo(0.80f);
                urut = 90;
                break;
                
            case 90:
                // The blocker's collider is as wide as the list's viewable area and 100 units
                // tall.
                blockInput.GetComponent<BoxCollider>().size = new Vector3(scrollList.viewableArea.x, 100f, 0f);
                blockInput.transform.localPosition = new Vector3(0f, -80f, -5f);
                urut = 100;
                break;
            	
        }
        
        // Visibility is synced only in the resting steps 50 and 100. At 50, opening the panel
        // moves on to 60, so loading starts only after the catalogue is first shown.
        if (urut == 50 || urut == 100)
        {
            if (showKatalog)
            {
                if(!scrollManager.activeInHierarchy)
                {
                    scrollManager.SetActive(true);
                    // scrollList is null until initPanelManager has run.
                    if (scrollList)
                        scrollList.ScrollListTo(0.66f);
                }
                if (urut == 50)
                    urut = 60;
            }
            else
            {
                if (scrollManager.activeInHierarchy)
                    scrollManager.SetActive(false);
            }
        }
        
    }
    ////////////////////////////////
    private void klikTombolLink(IUIObject obj)
    {
        // Taps are ignored before step 60 or while isEnableLink is false, and the sound plays only
        // when SaveValue.Instance.SOUND is on.
        if (urut >= 60 && isEnableLink)
        {
			if(SaveValue.Instance.SOUND)
				audioSFX.Play();
            
            doKlikTombolLink(obj);
        }
    }
}
