/*
 * Holds the shared catalog logic: a server check that posts the store settings and gives up after
 * 15 seconds, a product-file download that records the given hash in PlayerPrefs, XML loading
 * through Katalog_GameSaveLoad, cleanup of cached images, and a sequential image loader. The
 * loader walks dataProducts by currentLoadPic. CekGambarDlu chooses disk or web, the fetch leaves
 * the texture in texDownload for products[currentLoadPic], and FinishLoadOneFile advances the
 * index and repeats until the end or the first broken image. The static flags are shared by every
 * catalog component.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class Katalog_Base : MonoBehaviour
{
	[HideInInspector]
    public string _Product_Name;
    string _FileLocation;
    string _FileName;

    [HideInInspector]
    public bool brokenImage = false;

    [HideInInspector]
    public static bool newsUpdate = false;
    [HideInInspector]
    public static bool showTipsDialog = true;

    /// <summary>
    /// Null after a timeout, so subclasses read null as no answer and a non-null error as a failed
    /// request.
    /// </summary>
    [HideInInspector]
    public WWW wwwReturnSQL;
    [HideInInspector]
    public bool isEnableLink = true;
    [HideInInspector]
    public bool isRequestTimeOut = false;

    [HideInInspector]
    public static SpriteText conProblem;

    [HideInInspector]
    public List<Katalog_SaveStructure.StoreApp.product> dataProducts = new List<Katalog_SaveStructure.StoreApp.product>();
    [HideInInspector]
    public static bool doUpdateNews = true;
    [HideInInspector]
    public static bool buildSaveStructure = true;

    [HideInInspector]
    public List<exSprite> products = new List<exSprite>();
    [HideInInspector]
    public List<string> judulGambar = new List<string>();
    [HideInInspector]
    public int currentLoadPic = 0;
    Texture2D texDownload;

    /// <summary>
    /// Polls once per frame. Example: a request started at Time.time 10.0 is abandoned once
    /// Time.time reaches 25.0. Yielding the WWW at the end waits for it if it is still running, or
    /// for one frame when it was cleared.
    /// </summary>
    public virtual IEnumerator connectToSQL()
    {
        WWWForm wwwSQL = new WWWForm();
        wwwSQL.AddField("unityScript_hash", "hashcode");
        wwwSQL.AddField("Request", "checkUpdate");
        wwwSQL.AddField("Lang", Katalog_GlobalDefines.Instance.PRODUCT_LANG);
        wwwSQL.AddField("Store", Katalog_GlobalDefines.Instance.STORE_NAME);

        wwwReturnSQL = new WWW(Katalog_GlobalDefines.Instance.SQL_URL, wwwSQL);

        var now = Time.time;
        while (!wwwReturnSQL.isDone)
        {
            if (Time.time - now >= 15)
            {
                isRequestTimeOut = true;
                break;
            }
            yield return null;
        }

        if (isRequestTimeOut)
        {
            wwwReturnSQL = null;
            yield return null;
        }
        yield return wwwReturnSQL;
    }

    public static void hideConProblem(bool value)
    {
        if(conProblem)
            conProblem.Hide(value);
    }

    /// <summary>
    /// Index 1 and index 2 each map to one message per PRODUCT_LANG value, "Ind" or "Eng"; any
    /// other index or language returns an empty string. In the KatalogScene level the index-1
    /// message stays on one line, and elsewhere it breaks over two.
    /// </summary>
    public static string getErrorStatus(int index)
    {
        string status = string.Empty;
        if(index == 1)
        {
            if (Katalog_GlobalDefines.Instance.PRODUCT_LANG == "Ind")
            {
                if (Application.loadedLevelName == "KatalogScene")
                    status = "Gagal menampilkan konten. Coba ulangi kembali.";
                else
                    status = "Gagal menampilkan konten.\nCoba ulangi kembali.";
            }
            else if (Katalog_GlobalDefines.Instance.PRODUCT_LANG == "Eng")
            {
                if (Application.loadedLevelName == "KatalogScene")
                    status = "Failed to load content. Please try it again.";
                else
                    status = "Failed to load content.\nPlease try it again.";
            }
        }
        else if(index == 2)
        {
            if (Katalog_GlobalDefines.Instance.PRODUCT_LANG == "Ind")
                status = "Tidak ada koneksi internet.";
            else if (Katalog_GlobalDefines.Instance.PRODUCT_LANG == "Eng")
                status = "No Internet Connection.";
        }
        return status;
    }

    /// <summary>
    /// On a download error it stops without writing or setting anything. On success it overwrites
    /// the local product file under persistentDataPath, records newHashCode under
    /// "_ProductFile_HashCode" and sets buildSaveStructure so the next load reads the new file.
    /// </summary>
    public virtual IEnumerator DownloadProductFile(string newHashCode)
    {
        WWW www = new WWW(Katalog_GlobalDefines.Instance.DOWNLOAD_URL + _FileName);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
            yield break;

        var swriter = new StreamWriter(_FileLocation + "/" + _FileName);
        swriter.Write(www.text);
        swriter.Close();

        PlayerPrefs.SetString("_ProductFile_HashCode", newHashCode);
        buildSaveStructure = true;
    }

    /// <summary>
    /// First counts newsPos, the run of news entries at the start of productList. It then reports
    /// news if any news entry's productDate matches none of the keys ProductDate[0] to
    /// ProductDate[newsPos-1]. Example: news A, news B, then plain C give newsPos 2; if B's date
    /// matches neither key, B makes the result true and sets newsUpdate. Returns false when no data
    /// is loaded.
    /// </summary>
    public static bool isAnyNewsUpdate()
    {
        bool newsAvailable = false;
        if (Katalog_GameSaveLoad._StoreAppData == null)
            return false;
        int newsPos = 0;
        for (int i = 0; i < Katalog_GameSaveLoad._StoreAppData.productList.Length; i++)
        {
            if (Katalog_GameSaveLoad._StoreAppData.productList[i].productNews)
                newsPos++;
            else
                break;
        }
        for (int i = 0; i < Katalog_GameSaveLoad._StoreAppData.productList.Length; i++)
        {
            if (Katalog_GameSaveLoad._StoreAppData.productList[i].productNews)
            {
                newsAvailable = true;
                for (int j = 0; j < newsPos; j++)
                {
                    if (Katalog_GameSaveLoad._StoreAppData.productList[i].productDate == PlayerPrefs.GetString("ProductDate[" + (j) + "]", "NULL"))
                    {
                        newsAvailable = false;
                        break;
                    }
                }
                if (newsAvailable)
                {
                    newsUpdate = true;
                    break;
                }
            }
        }
        return newsAvailable;
    }

    public void loadDataProducts()
    {
        Katalog_GameSaveLoad.Load(_FileName);
    }
    /// <summary>
    /// Load runs synchronously and resets isLoading before it returns, so this is true on the next
    /// poll.
    /// </summary>
    public bool isLoadDone()
    {
        return !Katalog_GameSaveLoad.isLoading;
    }

    /// <summary>
    /// A cached image is kept only if its file name equals some product's iconId and the file is at
    /// least 500 bytes; every other file is deleted. The name is taken by cutting
    /// persistentDataPath plus "/images/" off the full path, which matches _FileLocation once Start
    /// has run.
    /// </summary>
    public void removeAllUnidentifiedData()
    {
        string path = _FileLocation + "/images/";
        if (Directory.Exists(path))
        {
            string[] files = Directory.GetFiles(path);
            for (int i = 0; i < files.Length; i++)
            {
                bool isDelete = true;
                for (int j = 0; j < Katalog_GameSaveLoad._StoreAppData.productList.Length; j++)
                {
                    if (files[i].Substring((Application.persistentDataPath + "/images/").Length) == Katalog_GameSaveLoad._StoreAppData.productList[j].iconId)
                    {
                        isDelete = false;
                        break;
                    }
                }
                if (File.ReadAllBytes(files[i]).Length < 500)
                    isDelete = true;
                if (isDelete)
                    File.Delete(files[i]);
            }
        }
    }

    /// <summary>
    /// Creates the images folder if needed. It loads the current product's icon from disk when a
    /// cached file exists inside that folder, from the web otherwise, and goes straight to
    /// FinishLoadOneFile when iconLink is empty.
    /// </summary>
    public void CekGambarDlu()
    {
        // Check Folder
        string path = _FileLocation + "/images/";
        if (!Directory.Exists(path))
            Directory.CreateDirectory(path);

        // Check File
        path = _FileLocation + "/images/" + dataProducts[currentLoadPic].iconId;
        if (dataProducts[currentLoadPic].iconLink != string.Empty)
        {
            if (isImagePathInFolder(dataProducts[currentLoadPic].iconId) && File.Exists(path))
            {
                StartCoroutine(DownloadImageFromMemori());
            }
            else
            {
                StartCoroutine(DownloadImageFromWeb());
            }
        }
        else
        {
            StartCoroutine(FinishLoadOneFile());
        }
    }
    IEnumerator DownloadImageFromMemori()
    {
        // Skips the reload when this slot already shows the image for that link. Compress(true)
        // reduces the texture's memory.
        if (judulGambar[currentLoadPic] != dataProducts[currentLoadPic].iconLink)
        {
            WWW www = new WWW("file:///" + _FileLocation + "/images/" + dataProducts[currentLoadPic].iconId);
            yield return www;
            texDownload = www.texture;
            texDownload.Compress(true);

            // Assign Image To List Item
            StartCoroutine(AssignDownloadPicToListItem());
            www.Dispose();
            www = null;
        }
        StartCoroutine(FinishLoadOneFile());
    }
    IEnumerator DownloadImageFromWeb()
    {
        WWW www = new WWW(Katalog_GlobalDefines.Instance.IMAGE_URL + dataProducts[currentLoadPic].iconLink);
        yield return www;
        // A failed fetch sets brokenImage, which stops FinishLoadOneFile from continuing the chain
        // and lets KatalogScene switch unloaded items to their broken state.
        if (www.error != null)
        { 
            // Image Load Error
            brokenImage = true;
            StartCoroutine(FinishLoadOneFile());
        }
        else
        { 
            // Image Load Succeed
            texDownload = www.texture;

            // Assign Image To List Item
            StartCoroutine(AssignDownloadPicToListItem());
            www.Dispose();
            www = null;

            // Save Download Image to Phone Memory
            StartCoroutine(SaveImageAsPNG());
        }
    }
    IEnumerator AssignDownloadPicToListItem()
    {
        yield return new WaitForEndOfFrame();

        // Waits a frame, then sets the texture on products[currentLoadPic]; errors from a missing
        // slot are swallowed.
        if (Katalog_GameSaveLoad._StoreAppData.productList.Length > 0 && products != null)
        {
            if (currentLoadPic < Katalog_GameSaveLoad._StoreAppData.productList.Length)
            {
                try
                {
                    products[currentLoadPic].GetComponent<Renderer>().material.mainTexture = texDownload;
                    judulGambar[currentLoadPic] = Katalog_GameSaveLoad._StoreAppData.productList[currentLoadPic].iconLink;
                }
                catch { }
            }
        }
    }
    IEnumerator SaveImageAsPNG()
    {
        yield return new WaitForEndOfFrame();
        byte[] pngBytes = texDownload.EncodeToPNG();
        yield return new WaitForEndOfFrame();
        // The file is written only when iconId resolves inside the images folder. The PlayerPrefs
        // entry keyed by textField01 records which file holds that product's icon.
        if (isImagePathInFolder(dataProducts[currentLoadPic].iconId))
        {
            File.WriteAllBytes(_FileLocation + "/images/" + dataProducts[currentLoadPic].iconId, pngBytes);
            PlayerPrefs.SetString(dataProducts[currentLoadPic].textField01, dataProducts[currentLoadPic].iconId);
        }
        StartCoroutine(FinishLoadOneFile());
    }
    /// <summary>
    /// Resolves both paths fully and requires the file to sit strictly under the folder. Example:
    /// "a.png" gives .../images/a.png and passes, while "../a.png" resolves to the parent folder
    /// and fails. Empty names and paths that GetFullPath rejects also fail.
    /// </summary>
    private bool isImagePathInFolder(string fileName)
    {
        if (string.IsNullOrEmpty(fileName))
            return false;
        try
        {
            string folder = Path.GetFullPath(_FileLocation + "/images/");
            string full = Path.GetFullPath(folder + fileName);
            return full.Length > folder.Length && full.StartsWith(folder, System.StringComparison.Ordinal);
        }
        catch (System.Exception)
        {
            return false;
        }
    }
    /// <summary>
    /// In the KatalogScene level, and only while no image has broken, it first hooks up the
    /// finished item's click and marks the item loaded. It then moves to the next index and calls
    /// CekGambarDlu again while items remain and no image has broken.
    /// </summary>
    public virtual IEnumerator FinishLoadOneFile()
    {
        yield return new WaitForEndOfFrame();

        if (dataProducts.Count > 0)
        { 
            // Update item's click link
            if (Application.loadedLevelName == "KatalogScene" && !brokenImage)
                GetComponentInChildren<KatalogScene>().setKlikTombolLink(currentLoadPic);
            
            currentLoadPic++;
            if (currentLoadPic < dataProducts.Count && !brokenImage)
            {
                CekGambarDlu();
            }
        }
    }

    /// <summary>
    /// Example: with the free flag off, index "007." and name "Foo", _Product_Name is
    /// "007.Foo_FULL". With language "Eng" and store "Bar", the local file is productsEngBar.txt
    /// under persistentDataPath.
    /// </summary>
    void Start()
    {
        if (Katalog_GlobalDefines.Instance.IS_FREE_VERSION)
            _Product_Name = Katalog_GlobalDefines.Instance.PRODUCT_NAME + "_FREE";
        else
            _Product_Name = Katalog_GlobalDefines.Instance.PRODUCT_INDEX + Katalog_GlobalDefines.Instance.PRODUCT_NAME + "_FULL";
        
        _FileLocation = Application.persistentDataPath;
        _FileName = "products" + Katalog_GlobalDefines.Instance.PRODUCT_LANG + Katalog_GlobalDefines.Instance.STORE_NAME + ".txt";
    }

    /// <summary>
    /// A button named product_N yields N as the dataProducts index. The link is then blocked until
    /// Timer re-enables it after one frame plus the given seconds.
    /// </summary>
    public void doKlikTombolLink(IUIObject obj)
    {
        int index = -1;
        int.TryParse(obj.gameObject.name.Substring("product_".Length), out index);
        Application.OpenURL(dataProducts[index].productLink);
        isEnableLink = false;
        StartCoroutine(Timer(1));
    }
    IEnumerator Timer(float seconds)
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(seconds);
        isEnableLink = true;
    }
}
