/*
 * Supplies fixed settings for the catalog through a lazily created single instance: product
 * identity, language, store, the server addresses for the check, download, image and link
 * requests, and the purchase link. Every default is a literal; only LINK_BUY_FULL and
 * UD_UPDATE_LINK_BUY have setters.
 */
using UnityEngine;

public class Katalog_GlobalDefines
{
    protected static Katalog_GlobalDefines instance = null;
    public static Katalog_GlobalDefines Instance
    {
        get
        {
            // The instance is created on first access and reused after that.
            if (instance == null)
                instance = new Katalog_GlobalDefines();
            return instance;
        }
    }

    protected bool updateLinkBuy = false;
    /// <summary>
    /// Selects how Katalog_Base builds _Product_Name, the name it uses to leave this app out of its
    /// own catalog list.
    /// </summary>
    protected bool isFreeVersion = true;
    protected string productIndex = "001.";
    protected string productName = "CG_PUSH_THE_BOX";
    protected string productLang = "Eng";
    /// <summary>
    /// PRODUCT_LANG and STORE_NAME are sent to the server and also form the local product file
    /// name, so changing either makes the app look for a different cached file.
    /// </summary>
    protected string storeName = "PlayStore";

    protected string sqlURL = "http://www.catalog-server.example/pageDbMobile/createXML.php";
    protected string downloadURL = "http://www.catalog-server.example/pageDbMobile/v.2.1/";
    protected string imageURL = "http://www.catalog-server.example/pageDbMobile/Images/";
    protected string getLinkURL = "http://www.catalog-server.example/pageDbMobile/getLink.php";

    protected string linkBuyFull = "https://play.google.com/store/apps/details?id=com.example.PushTheBox&feature=more_from_developer";

    public bool IS_FREE_VERSION
    {
        get { return isFreeVersion; }
    }
    public string PRODUCT_INDEX
    {
        get { return productIndex; }
    }
    public string PRODUCT_NAME
    {
        get { return productName; }
    }
    public string PRODUCT_LANG
    {
        get { return productLang; }
    }
    public string STORE_NAME
    {
        get { return storeName; }
    }

    public string SQL_URL
    {
        get { return sqlURL; }
    }
    public string DOWNLOAD_URL
    {
        get { return downloadURL; }
    }
    public string IMAGE_URL
    {
        get { return imageURL; }
    }
    public string GET_LINK_URL
    {
        get { return getLinkURL; }
    }
    
    public string LINK_BUY_FULL
    {
        get { return linkBuyFull; }
        set { linkBuyFull = value; }
    }

    public bool UD_UPDATE_LINK_BUY
    {
        get { return updateLinkBuy; }
        set { updateLinkBuy = value; }
    }
}
