/*
 * Keeps one static DataGame in memory and stores it as XML in a file under
 * Application.persistentDataPath. The first read of _DataLevel runs startCheck, which sets the
 * path, builds the defaults, calls SaveValue.Instance.loadVariable and then loads the file. When
 * no file exists, the defaults are written out instead. Save serializes the object to a UTF-8
 * string and rewrites the whole file, and load and save errors are only logged.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class gameDataSaveLoad {

	private static string _FileLocation = string.Empty;
	private static string _FileName = "GameDataPTB.txt";
	protected static saveDataStructure.DataGame dataLevel = null;
	/// <summary>
	/// This getter is lazy: the first read runs startCheck, and the setter swaps in an object
	/// without saving it.
	/// </summary>
	public static saveDataStructure.DataGame _DataLevel {
		get {
			if(dataLevel==null) {
				startCheck();
			}
			return dataLevel;
		}
		set {
			dataLevel = value;
		}
	}

	private static string _data = string.Empty;
	/// <summary>
	/// The flags stop a nested call of the same operation, while LoadXML may still call Save when
	/// no file exists because the two flags are separate.
	/// </summary>
	private static bool isSaving = false;
	private static bool isLoading = false;

	public static void startCheck() {
		_FileLocation = Application.persistentDataPath + "/" + _FileName;
		if(dataLevel==null) {
			dataLevel = new saveDataStructure.DataGame();
			// dataLevel is already non-null here, so a read of _DataLevel made during these calls
			// returns the defaults instead of starting again.
			SaveValue.Instance.loadVariable();
			Load();
		}
	}

	public static void Load() {
		if(isLoading==false) {
			try {
				isLoading = true;

				LoadXML();
			}
			catch(Exception ex) {
				Debug.LogError(ex.ToString());
			}
			finally {
				isLoading = false;
			}
		}
	}

	public static void Save() {
		if(isSaving==false) {
			try {
				isSaving = true;

				_data = SerializeObject(dataLevel);
				CreateXML();
			}
			catch(Exception ex) {
				Debug.LogError(ex.ToString());
			}
			finally {
				isSaving = false;
			}
		}
	}

	static string UTF8ByteArrayToString(byte[] characters) {
		UTF8Encoding encoding = new UTF8Encoding();
		string constructedString = encoding.GetString(characters);
		return constructedString;
	}
	
	static byte[] StringToUTF8ByteArray(string pXmlString) {
		UTF8Encoding encoding = new UTF8Encoding();
		byte[] byteArray = encoding.GetBytes(pXmlString);
		return byteArray;
	}

	static string SerializeObject(object pObject) {
		string XmlizedString = null;
		MemoryStream memoryStream = new MemoryStream();
		XmlSerializer xs = new XmlSerializer(typeof(saveDataStructure.DataGame));
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);
		xs.Serialize(xmlTextWriter, pObject);
		// BaseStream is the same MemoryStream the writer was given, so ToArray returns the bytes
		// the serializer wrote.
		memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
		XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
		return XmlizedString;
	}
	
	static object DeserializeObject(string pXmlizedString) {
		XmlSerializer xs = new XmlSerializer(typeof(saveDataStructure.DataGame));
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
		if(File.Exists(_FileLocation)) {
			StreamReader r = File.OpenText(_FileLocation);
			string _info = r.ReadToEnd();
			r.Close();
			dataLevel = (saveDataStructure.DataGame)DeserializeObject(_info);
		}
		else {
			// With no file yet, the current default object is written out so later loads find a
			// file.
			Save();
		}
	}

	public static void resetGameData() {
		FileInfo t = new FileInfo(_FileLocation);
		// SaveValue is asked to save again only when a file existed, and otherwise nothing
		// happens.
		if(t.Exists) {
			t.Delete();
			SaveValue.Instance.saveToFile();
		}
	}
}
