/*
 * Loads translations from a Resources XML file into parallel per-language word lists, then writes
 * the current language's text into every registered UI Text, matching each by its object name.
 * Awake picks the language from the saved lang preference or the system language. Start builds the
 * lists, loads the words and translates. NextLanguage and the T key cycle the language, save the
 * choice and retranslate.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using UnityEngine.UI;

public class LocalManager : MonoBehaviour {
	
	#region Singleton
	
	public static LocalManager Instance { get; private set; }
	
	#endregion

	/// <summary>
	/// key (0) holds the XML element names and is skipped when cycling; ru and en start at 1, so
	/// sprite and flag arrays are indexed by value minus 1.
	/// </summary>
	public enum LangType { key, ru, en };
	public LangType language = LangType.ru;

	/// <summary>
	/// The lists share indices: entry i of each language is the translation of key entry i.
	/// </summary>
	public Dictionary<LangType, List<string>> Words;
	public Sprite[] LanguageSprite;

	/// <summary>
	/// CreateFileTranslation writes under this path, while LoadWords reads file_name through
	/// Resources.Load.
	/// </summary>
	public string path = "Assets/Resources/";
	public string file_name = "Localization";

	public Text[] translate_text;

	void Awake(){
		Instance = this;
		SetSystemLanguage ();
	}
	
	void Start() {
		Words = new Dictionary<LangType, List<string>> ();
		Array values = Enum.GetValues(typeof(LangType));
		
		foreach (LangType _value in values) {
			Words[_value] = new List<string>();
		}
		LoadWords ();
		Translation ();
	}
	
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.T)){
			NextLanguage();
		}
	}

	public Sprite GetFlag(){
		return LanguageSprite [(int)language-1];
	}

#region Специальные даные - язык, шоп

	void SetSystemLanguage(){
		if (PlayerPrefs.HasKey ("lang"))
			language = (LangType)(PlayerPrefs.GetInt("lang"));
		else if(Application.systemLanguage == SystemLanguage.Russian)
		   language = LangType.ru;
		else language = LangType.en;
	}
	
	void SetLanguage(LangType lang){
		language = lang;
		PlayerPrefs.SetInt ("lang", (int)lang);
		Translation ();
	}

#endregion

#region Xml Файлы и работа с ними
	
	/// <summary>
	/// Writes a skeleton file with one element per registered Text, named after it, holding empty
	/// Ru and En attributes; it stops if the file already exists.
	/// </summary>
	public void CreateFileTranslation(){
		string xmlPath = path + file_name + ".xml";
		if(File.Exists(xmlPath)){
			Debug.LogError("Файл Уже Создан");
			return;
		}
		
		using XmlTextWriter textWriter = new XmlTextWriter(xmlPath, System.Text.Encoding.GetEncoding("utf-8"));
		
		textWriter.Formatting = Formatting.Indented;
		XmlDocument doc = new XmlDocument();
		
		XmlNode root = doc.CreateElement("Words");
		doc.AppendChild(root);
		
		foreach(var _text in translate_text){
			XmlElement word = doc.CreateElement(_text.name);
			XmlAttribute ru = doc.CreateAttribute("Ru");
			ru.Value = string.Empty;
			XmlAttribute en = doc.CreateAttribute("En");
			en.Value = string.Empty;
			
			word.SetAttributeNode(ru);
			word.SetAttributeNode(en);
			
			root.AppendChild(word);
		}

		doc.Save(textWriter);
		textWriter.Close ();
	}

	public void LoadWords(){
		TextAsset textAsset = Resources.Load(file_name) as TextAsset;
		XmlTextReader reader = new XmlTextReader(new StringReader(textAsset.text));
		// Null resolvers keep the reader and the document from fetching external entities.
		reader.XmlResolver = null;
		
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.Load(reader);
		XmlNode root = doc.DocumentElement;
		
		foreach (XmlNode node in root.ChildNodes) {
			// Добавляем ключ
			Words[LangType.key].Add(node.Name);
			// Добавляем Перевод
			Words[LangType.ru].Add(GetString(node, "Ru"));
			Words[LangType.en].Add(GetString(node, "En"));
		}
		
		reader.Close ();
	}

	XmlAttribute attribute(string name, XmlDocument doc, string value){
		XmlAttribute att = doc.CreateAttribute(name);
		att.Value = value;
		return att;
	}
	string GetString(XmlNode node, string name){
		try{
			// A missing attribute makes Attributes[name] null, and the caught exception yields the
			// text None.
			return node.Attributes[name].Value;
		}catch{
			return "None";
		}
	}
#endregion

#region Перевод

	public string GetWord(string key){
		// Linear search; an unknown key returns an empty string, which blanks that Text.
		for (int i = 0; i < Words[LangType.key].Count; i++) {
			if(Words[LangType.key][i] == key){
				return Words[language][i]; 
			}
		}
		return string.Empty;
	}

	void Translation() {
		foreach(var _text in translate_text){
			_text.text = GetWord(_text.name);
		}
		return;
	}

	public void NextLanguage(){
		Array types = Enum.GetValues(typeof(LangType));
		int state = (int)language;
		// Steps to the next value and wraps back to 1, skipping key: en (2) becomes 3, which
		// equals the count, so it wraps to ru (1).
		state++;
		if(state >= types.Length)
			state = 1;
		SetLanguage((LangType)state);
	}

#endregion

}
