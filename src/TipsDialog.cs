/*
 * Shows a tips dialog with a random tip and a link to one other product, driven by the urut state
 * machine in Update. State 0 sets up the text and buttons. State 60 either starts the server check
 * or, when no save structure is to be built, jumps to 80. After the download the check moves the
 * machine to 70, and 70 and 71 load product data until it is done. State 80 builds the product
 * link and leaves the dialog idle at 100. A close click sets 200, which destroys the dialog once
 * its sound stops, and -1 parks the machine.
 */
using UnityEngine;
using System.Collections;

public class TipsDialog : Katalog_Base
{
	public AudioSource 					audioSFX;
	
	public UIButtonMaxi 				background;
	public UIButtonMaxi					buttonClose;
	
	public SpriteText					TipsTitle;
	public SpriteText					TipsContent;
	
	public string[]						textDialog;
	
	public static bool showKatalog = false;
	public static bool	isDestroy = false;
	
	private Katalog_UIMenu uiMenu;
	private int indexProduct = -1;
	private int urut = 0;
	
	private UIButtonMaxi 				bt_productLink;
	
	public static string pathCommon = "Maximize_Katalog/TipsDialog/";
    
	private int maxProduk = 0;
	
	public override IEnumerator connectToSQL()
	{
		yield return StartCoroutine(base.connectToSQL());
		
		int errorStatus = 0;
		
		// A missing response gives status 1 and an error gives status 2. Either way urut stays at
		// -1, so no product link is built and a connection message is shown instead.
		if(wwwReturnSQL != null) 
		{
			if(wwwReturnSQL.error == null)
		    {
				StartCoroutine(DownloadProductFile(wwwReturnSQL.text));
		    }
			else
				errorStatus = 2;
		}
		else
			errorStatus = 1;
		
		if(errorStatus != 0) {
			if(conProblem == null) {
					conProblem = Instantiate(Resources.Load("Maximize_Katalog/ConnectionProblem", typeof(SpriteText))) as SpriteText;
					conProblem.name = "ConnectionProblem";
					conProblem.Text = getErrorStatus(errorStatus);
					conProblem.transform.localScale = new Vector3(0.8f, 0.8f, 1);
					conProblem.transform.parent = GameObject.Find("Maximize_Tips").transform;
					conProblem.transform.localPosition = new Vector3(0,-250,-5);
					conProblem.gameObject.layer = LayerMask.NameToLayer("Maximize_Tips");
					conProblem.Hide(false);
			}
		}
	}

	public override IEnumerator DownloadProductFile(string newHashCode)
	{
		yield return StartCoroutine(base.DownloadProductFile(wwwReturnSQL.text));
		
		// Resumes the Update chain at state 70 only after the base download has finished.
		urut = 70;
	}
	
	/// <summary>
	/// Collects the non-news products and adds a matching placeholder to judulGambar and products
	/// for each one. It then picks one at random whose textField01 differs from _Product_Name.
	/// </summary>
	void initTipsDialog(){
			
		//set pic
		for (int i=0; i < Katalog_GameSaveLoad._StoreAppData.productList.Length;i++) {
			if (!Katalog_GameSaveLoad._StoreAppData.productList[i].productNews) {
				dataProducts.Add(Katalog_GameSaveLoad._StoreAppData.productList[i]);
				
				maxProduk += 1;
				judulGambar.Add("none");
				products.Add(null);
			}
		}
		if (maxProduk == 0) {
			return;
		}
		bool hasOtherProduct = false;
		for (int i = 0; i < maxProduk; i++) {
			if (dataProducts[i].textField01 != _Product_Name) {
				hasOtherProduct = true;
				break;
			}
		}
		// Returning when every candidate matches the current product keeps the random loop below
		// from spinning forever.
		if (!hasOtherProduct) {
			return;
		}
		while (true) {
			indexProduct = Random.Range(0, maxProduk);
			if (dataProducts[indexProduct].textField01 != _Product_Name) {
				currentLoadPic = indexProduct;
				break;
			}
		}
		
		//button link
		bt_productLink = Instantiate(Resources.Load(pathCommon + "Product", typeof(UIButtonMaxi))) as UIButtonMaxi;
		bt_productLink.name = "product_" + indexProduct;
		bt_productLink.transform.parent = GameObject.Find("Maximize_Tips/Background").transform;
		products[indexProduct] = GameObject.Find(bt_productLink.name+"/_ProductImage").GetComponent<exSprite>();
		
		UIButtonMaxi loading = GameObject.Find("Maximize_Tips/Background/Loading").GetComponent<UIButtonMaxi>();
		loading.Hide(false);
		StartCoroutine(playLoading(loading));
		
		CekGambarDlu();
	}
	
	public void setKlikTombolLink() {
		// Any failure is swallowed, so the link button may stay without its handler or collider
		// size.
		try {
			bt_productLink.SetValueChangedDelegate(klikTombolLink);
			bt_productLink.transform.localPosition = new Vector3(0,-67f,-3f);
			bt_productLink.GetComponent<BoxCollider>().size = new Vector3(products[indexProduct].width,products[indexProduct].height,0f);
			
		}
		catch {
			
		}
	}

	IEnumerator playLoading(UIButtonMaxi loading) {
		yield return new WaitForEndOfFrame();
		// The loading object may be destroyed during the wait, so it is checked before playing.
		if (loading) {
			loading.playAnimCode("main");
		}
	}
	
	public IEnumerator setAsBrokenImage() {
		yield return new WaitForEndOfFrame();
		try {
			UIButtonMaxi tempBrokenImage = GameObject.Find("Maximize_Tips/Background/Loading").GetComponent<UIButtonMaxi>();
			if (tempBrokenImage) {
				tempBrokenImage.gotoAndStop(tempBrokenImage.getMaxFrame() - 1);
			}
		}
		catch{}
	}
	
	public override IEnumerator FinishLoadOneFile()
	{
		yield return new WaitForEndOfFrame();
		if (!brokenImage) {
			setKlikTombolLink();
		}else {
			StartCoroutine(setAsBrokenImage());
		}
	}
	
	void init()
	{
		isEnableLink = true;
		
		TipsContent.Text = textDialog[Random.Range(0, textDialog.Length)];
		
		// The background and the close button share klikButton, so a click on either one closes
		// the dialog.
		background.SetValueChangedDelegate(klikButton);
	
		buttonClose.SetValueChangedDelegate(klikButton);
		
		isDestroy = false;
	}
	
    void Update()
    {
    	switch(urut)
    	{
    		case 0:
    			init();
    			urut = 60;
    			break;
    		case 60:
    			if(Katalog_Base.buildSaveStructure) 
					{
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
				if(isLoadDone()) {
    				removeAllUnidentifiedData();
    				buildSaveStructure = false;
    				urut = 80;
    			}
    			break;
    		case 80:
    			initTipsDialog();
    			urut = 100;
    			
    			break;
    		case 200:
    			if(!audioSFX.isPlaying)
    			{
    				isDestroy = true;
					showTipsDialog = false;
					
    				Destroy(GameObject.Find("Maximize_Tips"));
    				bt_productLink = null;
    				Resources.UnloadUnusedAssets();
    				urut = -1;
    			}
    			break;
    	}
    }

	void klikButton(IUIObject obj)
	{
		// Guarding on 200 keeps repeated clicks from replaying the sound while the dialog closes.
		if(urut != 200)
		{
			if(SaveValue.Instance.SOUND)
				audioSFX.Play();
				
			urut = 200;
		}
	}

	void klikTombolLink(IUIObject obj) {
		// Link clicks are ignored before setup and at -1, as well as while isEnableLink is false.
		if (urut >= 60 && isEnableLink) {
			if(SaveValue.Instance.SOUND)
				audioSFX.Play();
				
			doKlikTombolLink(obj);
			
		}
	}
}
