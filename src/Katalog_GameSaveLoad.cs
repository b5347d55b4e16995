/*
 * Loads the catalog XML from persistentDataPath into the static _StoreAppData that the catalog
 * components read. Load runs the read synchronously and uses isLoading to guard against re-entry.
 * A missing file or a failed parse leaves the previous data in place, and parse failures are
 * logged rather than thrown.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System;
using System.Text;

public class Katalog_GameSaveLoad : MonoBehaviour
{
    [HideInInspector]
    public static Katalog_SaveStructure.StoreApp _StoreAppData;
    static string _FileLocation = Application.persistentDataPath;
    public static bool isLoading = false;

    public static void Load(string fileName)
    {
        if (!isLoading)
        {
            try
            {
                isLoading = true;
                LoadXML(fileName);
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.ToString());
            }
            finally
            {
                isLoading = false;
            }
        }
    }

    private static byte[] StringToUTF8ByteArray(String pXmlString)
    {
        return new UTF8Encoding().GetBytes(pXmlString);
    }
    private static object DeserializeObject(String pXmlizedString)
    {
        XmlSerializer xs = new XmlSerializer(typeof(Katalog_SaveStructure.StoreApp));
        XmlTextReader xmlReader = new XmlTextReader(new MemoryStream(StringToUTF8ByteArray(pXmlizedString)));
        xmlReader.WhitespaceHandling = WhitespaceHandling.Significant;
        xmlReader.Normalization = true;
        // With no resolver set, the reader does not fetch external resources referenced by the
        // document.
        xmlReader.XmlResolver = null;
        return xs.Deserialize(xmlReader);
    }

    private static void LoadXML(string fileName)
    {
        if (File.Exists(_FileLocation + "/" + fileName))
        {
            StreamReader sr = File.OpenText(_FileLocation + "/" + fileName);
            String pXmlizedString = sr.ReadToEnd();
            sr.Close();

            _StoreAppData = (Katalog_SaveStructure.StoreApp)DeserializeObject(pXmlizedString);
        }
    }
}
