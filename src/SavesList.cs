/*
 * Lists save files as UI entries. Start picks the save folder by platform and builds the list:
 * each XML file gets a SaveInfo instance under parentButton showing the file name without
 * extension and the scene name read from the file's root element. DeleteFile removes a save by
 * name from the same folder.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Xml;

public class SavesList : MonoBehaviour {

	private string folder;

	public Button button;
	public Transform parentButton;

    public GameObject SaveInfo;
	
	void Start ()  {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass environment = new AndroidJavaClass("android.os.Environment");
                using (AndroidJavaObject dir = environment.CallStatic<AndroidJavaObject>("getExternalStorageDirectory"))
                {
                    string path = dir.Call<string>("getPath");
                    folder = path + "/SandboxExperimental/Saves/";
                }
            }
            else
            {
                folder = "Assets/SavePc/";
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
            }

            GetListSaves();

	}

	public void GetListSaves()  {
        // Creates the folder here too, since the Android branch of Start does not.
        if (!Directory.Exists(folder))
            Directory.CreateDirectory(folder);

		DirectoryInfo dir = new DirectoryInfo(folder);
		FileInfo[] info = dir.GetFiles("*.xml");

		foreach (FileInfo f in info)  {
            GameObject newObj = Instantiate(SaveInfo);

            LoadInfo loadInfo = newObj.GetComponent<LoadInfo>();
			// The display name is the file name up to its last dot, so "base.xml" is shown as
			// "base".
			loadInfo.name_Load.text = ReadStringWithoutPoint(f.Name);
            newObj.name = ReadStringWithoutPoint(f.Name);
            newObj.transform.SetParent(parentButton);
			// Reset after parenting, because SetParent keeps world position by default; the entry
			// ends up at its parent's origin at unit scale.
			newObj.transform.localScale = new Vector3(1, 1, 1);
			newObj.transform.localPosition = new Vector3(0, 0, 0);

            using XmlTextReader reader = new XmlTextReader(folder + f.Name);
            reader.XmlResolver = null;
            
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(reader);
            reader.Close();

            XmlNode node = xDoc.DocumentElement;

            // A root named "GameSceneMultiplayer" is shown with the fixed label "f_SandMountains";
            // any other root shows its own name.
            if (node.Name == "GameSceneMultiplayer")
            {
                loadInfo.mapName.text = "f_SandMountains";
            }
            else
            {
                loadInfo.mapName.text = node.Name;
            }

            loadInfo.saveList = this;
        }

	}

    public void DeleteFile(string filename)
    {
        // The name comes without extension, as shown in the list, and ".xml" is added here.
        string deleteFile = folder + "/" + filename + ".xml";

		Debug.Log("path : " + deleteFile);

        if (File.Exists(deleteFile))
        {
            File.Delete(deleteFile);
			Debug.Log("Delete");
        }
        else
        {
            Debug.LogError("Нету сохраненого файла");
                return;
        }
    }
    string ReadStringWithoutPoint(string str)
    {
        string buffer = string.Empty;

        // This stops at the last '.'. Names matched by "*.xml" always contain one.
        for (int i = 0; i < str.LastIndexOf('.'); i++)
        {
            buffer += str[i];
        }

        return buffer;
    }
}
