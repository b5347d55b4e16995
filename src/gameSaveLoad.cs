/*
 * Holds one static SusunanSoal and fills it from XML. Outside the scene named "PushTheBox - Game"
 * the XML comes from the file named by FILENAME under Application.persistentDataPath, and inside
 * that scene it comes from the soalStr string. The first read of _DataSoal runs startCheck, which
 * builds an empty object and loads into it, and a missing file is created from that empty object.
 * Save serializes to UTF-8 XML and rewrites the whole file, and failures in either direction are
 * only logged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Xml.Schema;

public class gameSaveLoad : MonoBehaviour {
	
	static string _FileLocation ="";
	static string _FileName = "SoalPTBdb.txt";

	/// <summary>
	/// The path is built from this name inside startCheck, so a change reaches the file only at the
	/// next startCheck call.
	/// </summary>
	public static string FILENAME {
		get {
			return _FileName;
		}
		set {
			_FileName = value;
		}
	}

	/// <summary>
	/// This must hold the XML when LoadXML runs in the game scene. An empty string makes
	/// Deserialize throw, which Load logs, leaving dataSoal as the empty object.
	/// </summary>
	public static string soalStr = string.Empty;
	protected static saveSoalStructure.SusunanSoal dataSoal = null;
	public static saveSoalStructure.SusunanSoal _DataSoal {
		get {
			if(dataSoal==null) {
				startCheck();
			}
			return dataSoal;
		}
		set {
			dataSoal = value;
		}
	}
	private static string _data = string.Empty;
	private static bool isSaving = false;
	private static bool isLoading = false;

	public static void startCheck() {
		_FileLocation = Application.persistentDataPath + "/" + _FileName;
		// Loading happens only once, so later startCheck calls refresh the path but keep the
		// current data.
		if(dataSoal==null) {
			dataSoal = new saveSoalStructure.SusunanSoal();
			Load();
		}
	}
	
	public static void Load() {
		if(isLoading==false) {
			try {
				isLoading = true;
				
				LoadXML();
			}
			catch (System.Exception e) {
				Debug.LogError(e.ToString());
			}
			finally {
				isLoading = false;
			}
		}
	}
	
	/// <summary>
	/// This writes whatever dataSoal holds. If startCheck never ran, the path is still empty and
	/// the write fails inside the try, where it is logged.
	/// </summary>
	public static void Save() {
		if(isSaving==false) {
			try {
				isSaving = true;
				_data = SerializeObject(dataSoal);
				CreateXML();
			}
			catch (System.Exception e) {
				Debug.LogError(e.ToString());
			}
			finally {
				isSaving = false;
			}
		}
	}

	static string UTF8ByteArrayToString(byte[] characters) {
		
		UTF8Encoding encoding = new UTF8Encoding();
		string constructedString = encoding.GetString(characters);
		return (constructedString);
	}
	
	static byte[] StringToUTF8ByteArray(string pXmlString) {
		UTF8Encoding encoding = new UTF8Encoding();
		byte[] byteArray = encoding.GetBytes(pXmlString);
		return byteArray;
	}
	
	static string SerializeObject(object pObject) {
		string XmlizedString = null;
		MemoryStream memoryStream = new MemoryStream();
		XmlSerializer xs = new XmlSerializer(typeof(saveSoalStructure.SusunanSoal));
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);
		xs.Serialize(xmlTextWriter, pObject);
		memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
		XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
		return XmlizedString;
	}
	
	static object DeserializeObject(string pXmlizedString) {
		XmlSerializer xs = new XmlSerializer(typeof(saveSoalStructure.SusunanSoal));
		MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
		return xs.Deserialize(memoryStream);
	}

	static void CreateXML() {
		StreamWriter writer;
		FileInfo t = new FileInfo(_FileLocation);
		if(!t.Exists)
		{
			writer = t.CreateText();
		}
		else
		{
			t.Delete();
			writer = t.CreateText();
		}
		writer.Write(_data);
		writer.Close();
	}

	static void LoadXML() {
		// In the game scene the file is neither read nor created.
		if(SceneManager.GetActiveScene().name == "PushTheBox - Game") {
			dataSoal = (saveSoalStructure.SusunanSoal)DeserializeObject(soalStr);
		}
		else {
			if(File.Exists(_FileLocation)) {
				StreamReader r = File.OpenText(_FileLocation);
				string _info = r.ReadToEnd();
				r.Close();
				dataSoal = (saveSoalStructure.SusunanSoal)DeserializeObject(_info);
			}
			else {
				Save();
			}
		}
	}
}
