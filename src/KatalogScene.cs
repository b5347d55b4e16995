/*
 * Runs the catalog screen as a per-frame state machine held in urut. It fades the menu background
 * out, refreshes the product file from the server when buildSaveStructure is set, then loads and
 * prunes the saved data. It then fills a scroll list with one button per listed product. Images
 * load one at a time through the inherited CekGambarDlu chain, which calls setKlikTombolLink as
 * each one finishes; that call moves the image to z -5, and Update counts those to tell loaded
 * items from ones still loading or broken. Clicks are accepted only while urut is 60 or more and
 * the base link cooldown has ended.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KatalogScene : Katalog_Base
{
    public AudioSource audioSFX;
    public GameObject scrollManager;
    public static bool showKatalog = false;

    UIScrollList scrollList;
    Katalog_UIMenu uiMenu;
    List<UIListButton> bt_productLink = new List<UIListButton>();

    int urut = 0;

    int maxProduk = 0;

    string pathCommon = "Maximize_Katalog/KatalogScene/";

    /// <summary>
    /// Error 1 means the base request timed out and cleared wwwReturnSQL, and error 2 means the
    /// request returned an error. Only the success path starts the file download, which later moves
    /// urut to 70.
    /// </summary>
    public override IEnumerator connectToSQL()
    {
        yield return StartCoroutine(base.connectToSQL());
        int errorStatus = 0;
        if (wwwReturnSQL != null)
        {
            if(wwwReturnSQL.error == null)
                StartCoroutine(DownloadProductFile(wwwReturnSQL.text));
            else
                errorStatus = 2;
        }
        else
            errorStatus = 1;

        // The message object is static and shared, so it is created only when none exists yet. It
        // is placed under Maximize_Katalog at z -5.
        if (errorStatus > 0 && conProblem == null)
        {
            conProblem = Instantiate(Resources.Load("Maximize_Katalog/ConnectionProblem", typeof(SpriteText))) as SpriteText;
            conProblem.name = "ConnectionProblem";
            conProblem.Text = getErrorStatus(errorStatus);
            conProblem.transform.parent = GameObject.Find("Maximize_Katalog").transform;
            conProblem.transform.localPosition = new Vector3(0, 0, -5);
            conProblem.Hide(false);
        }
    }

    public override IEnumerator DownloadProductFile(string newHashCode)
    {
        yield return StartCoroutine(base.DownloadProductFile(wwwReturnSQL.text));
        // Runs after the base download finishes or stops on a download error, and moves Update out
        // of its parked -1 state into the load step.
        urut = 70;
    }

    /// <summary>
    /// Collects every non-news product except the one whose textField01 equals this app's
    /// _Product_Name, then creates one list button per product, named product_0, product_1 and so
    /// on; doKlikTombolLink parses that suffix back as the index. Each button gets a matching entry
    /// in products and in judulGambar, which holds "none" until an image is assigned.
    /// </summary>
    void initPanelManager()
    {
        scrollList = GameObject.Find("Maximize_Katalog/ScrollManager").GetComponent<UIScrollList>();
        scrollList.ClearList(true);
        for (int i = 0; i < Katalog_GameSaveLoad._StoreAppData.productList.Length; i++)
        {
            if (Katalog_GameSaveLoad._StoreAppData.productList[i].textField01 == _Product_Name)
                continue;

            if (!Katalog_GameSaveLoad._StoreAppData.productList[i].productNews)
            {
                dataProducts.Add(Katalog_GameSaveLoad._StoreAppData.productList[i]);
                maxProduk++;
            }
        }
        // With nothing to show, no buttons are built and CekGambarDlu, which reads
        // dataProducts[currentLoadPic], is not called.
        if (maxProduk == 0) return;

        for (int i = 0; i < maxProduk; i++)
        {
            bt_productLink.Add(Instantiate(Resources.Load(pathCommon + "Product", typeof(UIListButton))) as UIListButton);
            bt_productLink[i].name = "product_" + i;
            products.Add(GameObject.Find(bt_productLink[i].name + "/_ProductImage").GetComponent<exSprite>());
            judulGambar.Add("none");
            scrollList.AddItem(bt_productLink[i]);
        }
        scrollList.touchScroll = true;

        CekGambarDlu();
    }

    /// <summary>
    /// Moving the image to z -5 marks it as loaded for Update's state 100. Any exception, such as
    /// an index past the button list, is swallowed.
    /// </summary>
    public void setKlikTombolLink(int index)
    {
        try
        {
            bt_productLink[index].SetValueChangedDelegate(klikTombolLink);
            products[index].transform.localPosition = new Vector3(products[index].transform.localPosition.x, products[index].transform.localPosition.y, -5f);
        }
        catch { }
    }

    void init()
    {
        uiMenu = GameObject.Find("UIMenu/Controller").GetComponent<Katalog_UIMenu>();
        KatalogPrefab.showKatalog = false;
    }

    /// <summary>
    /// The states run in this order: 0 init, 50 start the fade, 55 wait for it, 60 refresh or reuse
    /// the data, -1 wait for the download, 70 start the load, 71 wait and prune, 80 build the list,
    /// 100 poll images, 120 mark broken ones. State 110 has no case, so the machine idles there
    /// once every image is loaded.
    /// </summary>
    void Update()
    {
        switch (urut)
        {
            case 0:
                init();
                urut = 50;
                break;
            case 50:
                uiMenu.backgroundBlendOut(0.3f);
                urut = 55;
                break;
            case 55:
                if (!uiMenu.isAnimating)
                    urut = 60;
                break;
            case 60:
                if (buildSaveStructure)
                {
                    StartCoroutine(connectToSQL());
                    // Parked at -1 until DownloadProductFile sets 70; if the request fails,
                    // nothing sets it and only the connection message appears.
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
                if (isLoadDone())
                {
                    removeAllUnidentifiedData();
                    buildSaveStructure = false;
                    urut = 80;
                }
                break;
            case 80:
                try
                {
                    initPanelManager();
                }
                catch { }
                urut = 100;
                break;
            case 100:
                // Example: with 3 products, two of them at z -5, counter is 2, the third keeps its
                // loading animation, and the state stays 100 unless the image chain has set
                // brokenImage.
                int counter = 0;
                for (int i = 0; i < maxProduk; i++)
                {
                    try
                    {
                        if (products[i].transform.localPosition.z == -5)
                            counter++;
                        else
                            StartCoroutine(playLoading(GameObject.Find("Maximize_Katalog/ScrollManager/Mover/product_" + i + "/_Loading").GetComponent<UIButtonMaxi>()));
                    }
                    catch {}
                }
                if (counter == maxProduk)
                    urut = 110;
                else
                {
                    if(brokenImage)
                        urut = 120;
                }
                break;
            case 120:
                // Repeats every frame while in 120, stopping the loading animation of each
                // unloaded item on its last frame.
                for (int i = 0; i < maxProduk; i++)
                {
                    try
                    {
                        if (products[i].transform.localPosition.z == -5)
                        { }
                        else
                            StartCoroutine(setAsBrokenImage(GameObject.Find("Maximize_Katalog/ScrollManager/Mover/product_" + i + "/_Loading").GetComponent<UIButtonMaxi>()));
                    }
                    catch { }
                }
                break;
        }
    }

    IEnumerator playLoading(UIButtonMaxi loading)
    {
        yield return new WaitForEndOfFrame();
        // The null check skips loaders whose objects were destroyed, and IsAnimating avoids
        // restarting an animation that is already playing on each frame.
        if (loading && loading.gameObject.activeInHierarchy && !loading.IsAnimating())
            loading.playAnimCode("main");
    }

    IEnumerator setAsBrokenImage(UIButtonMaxi loading)
    {
        yield return new WaitForEndOfFrame();
        if (loading && loading.gameObject.activeInHierarchy)
            loading.gotoAndStop(loading.getMaxFrame() - 1);
    }

    void klikTombolLink(IUIObject obj)
    {
        // Check Value
        if(urut >= 60)
        {
            // isEnableLink is cleared by doKlikTombolLink and restored one second later, so
            // repeated taps in that window are ignored.
            if(isEnableLink)
            {
                // Sound
                if(SaveValue.Instance.SOUND)
                    audioSFX.Play();

                // Action
                doKlikTombolLink(obj);
            }
        }
    }
}
