/*
 * Writes the scene's physics items to an XML file and rebuilds them from one. Save collects root
 * objects tagged "Item" and writes one element per object, named after it, holding world position,
 * Euler rotation, velocity, mass and gravity and kinematic flags, with child elements for tagged
 * attachments. Load reads each element back, spawns the Resources prefab of that name (through
 * Photon in an online room), restores its body state and re-attaches child prefabs at their local
 * pose. Both use the folder set in Awake, so Awake must run first.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class SaveAndLoad : MonoBehaviour  {

    /// <summary>
    /// Filled during Save and cleared at its end, so it only holds objects for one save.
    /// </summary>
    public List<Transform> objsSave;

	private string folder;

	/// <summary>
	/// On Android saves go under external storage. Elsewhere the path is relative to the working
	/// directory. Either folder is created here if missing.
	/// </summary>
	private void Awake()  {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass environment = new AndroidJavaClass("android.os.Environment");
                using (AndroidJavaObject dir = environment.CallStatic<AndroidJavaObject>("getExternalStorageDirectory"))
                {
                    string path = dir.Call<string>("getPath");
                    folder = path + "/SandboxExperimental/Saves/";
                }
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
            }
            else
            {
                folder = "Assets/SavePc/";
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
            }
	}

    private void LoadLevelOnStart()
    {
        // An empty stored name loads nothing; Load adds the ".xml" extension itself.
        string levelName = ObscuredPrefs.GetString("Level");
        if (levelName != string.Empty)
            Load(levelName);
    }

	void Update()	{
		if (Input.GetKeyDown(KeyCode.L))  {
			Load("Test");
		}
		if (Input.GetKeyDown(KeyCode.P))  {
			Save("Test");
		}
	}


	public void Save(string fileName)	{
        Debug.Log("Save");

		// Only objects with no parent are collected, so tagged items attached under another object
		// are not saved on their own.
		GameObject[] obj = GameObject.FindGameObjectsWithTag("Item");
		foreach (GameObject i in obj)  {
            if (i.transform.parent == null)
                objsSave.Add(i.transform);
		}

		XmlDocument doc = new XmlDocument();
		// The root element is named after the loaded scene; SavesList shows this name as the
		// save's map.
		XmlNode root = doc.CreateElement(Application.loadedLevelName);
		doc.AppendChild(root);

		for (int i = 0; i < objsSave.Count; i++)  {
			// At most 250 objects are written; with 300 collected, indices 250 to 299 are left
			// out.
			if (i >= 250)
				break;

			// The element name is the object's name, which Load uses as the Resources path of the
			// prefab, so it must be a valid XML name and match a prefab.
			XmlElement objNode = doc.CreateElement(objsSave[i].name);

			// Velocity, mass and flags are read from this body, so every saved object needs a
			// Rigidbody.
			Rigidbody rObj = objsSave[i].GetComponent<Rigidbody>();

            objNode.SetAttributeNode(attribute("Px", doc, objsSave[i].position.x));
			objNode.SetAttributeNode(attribute("Py", doc, objsSave[i].position.y));
			objNode.SetAttributeNode(attribute("Pz", doc, objsSave[i].position.z));

			objNode.SetAttributeNode(attribute("Rx", doc, objsSave[i].eulerAngles.x));
			objNode.SetAttributeNode(attribute("Ry", doc, objsSave[i].eulerAngles.y));
			objNode.SetAttributeNode(attribute("Rz", doc, objsSave[i].eulerAngles.z));

            objNode.SetAttributeNode(attribute("Vx", doc, rObj.velocity.x));
            objNode.SetAttributeNode(attribute("Vy", doc, rObj.velocity.y));
            objNode.SetAttributeNode(attribute("Vz", doc, rObj.velocity.z));

            objNode.SetAttributeNode(attribute("Mass", doc, rObj.mass));

            objNode.SetAttributeNode(attribute("Gravity", doc, rObj.useGravity));
            objNode.SetAttributeNode(attribute("Kinematic", doc, rObj.isKinematic));

			Transform[] child = objsSave[i].GetComponentsInChildren<Transform>();
			// Index 0 is skipped because GetComponentsInChildren lists the object's own transform
			// first. Only the four attachment tags are kept, stored relative to the saved object.
			for (int j = 1; j < child.Length; j++)  {
                if (child[j].tag != "WeldObject" && child[j].tag != "NotWeldObject" && child[j].tag != "Thruster" && child[j].tag != "HoverBall")
					continue;
				XmlElement childNode = doc.CreateElement(child[j].name);
				childNode.SetAttributeNode(attribute("Px", doc, child[j].localPosition.x));
				childNode.SetAttributeNode(attribute("Py", doc, child[j].localPosition.y));
				childNode.SetAttributeNode(attribute("Pz", doc, child[j].localPosition.z));

				childNode.SetAttributeNode(attribute("Rx", doc, child[j].localEulerAngles.x));
				childNode.SetAttributeNode(attribute("Ry", doc, child[j].localEulerAngles.y));
				childNode.SetAttributeNode(attribute("Rz", doc, child[j].localEulerAngles.z));

				objNode.AppendChild(childNode);
			}
			root.AppendChild(objNode);
		}
		// Clearing here stops the next Save from writing these objects a second time.
		objsSave.Clear();

		doc.Save(folder + fileName + ".xml");
	}

	public void Load(string fileName)	{
        fileName += ".xml";
		if (!File.Exists(folder + fileName))  {
			Debug.Log("Файла нет");
			return;
		}
		using XmlTextReader reader = new XmlTextReader(folder + fileName);
		// With no resolver, external entities and DTDs are not fetched while the file is parsed.
		reader.XmlResolver = null;
		
		XmlDocument xDoc = new XmlDocument();
		xDoc.Load(reader);

		XmlNode node = xDoc.DocumentElement;

		foreach (XmlNode n in node.ChildNodes)  {
			// Elements with no matching prefab are skipped together with their children.
			GameObject prefab = Resources.Load<GameObject>(n.Name);
			if (prefab == null)
				continue;

			Rigidbody pRb = prefab.GetComponent<Rigidbody>();

			Vector3 objPos = new Vector3(GetFloat(n, "Px"), GetFloat(n, "Py"), GetFloat(n, "Pz"));
			Vector3 objRot = new Vector3(GetFloat(n, "Rx"), GetFloat(n, "Ry"), GetFloat(n, "Rz"));
			Vector3 objVelocity = new Vector3(GetFloat(n, "Vx"), GetFloat(n, "Vy"), GetFloat(n, "Vz"));
			float objMass = GetFloat(n, "Mass");
			bool objUseGravity = GetBool(n, "Gravity");
            bool objKinematic = GetBool(n, "Kinematic");

			Rigidbody objBody = null;

			// In an online room the object is created through Photon as a scene object; offline
			// the prefab's Rigidbody is instantiated locally.
			if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)  {
				GameObject spawnedObject = PhotonNetwork.InstantiateSceneObject(n.Name, objPos, Quaternion.identity, 0, null);
				objBody = spawnedObject.GetComponent<Rigidbody>();
			}  else {
                objBody = Instantiate(pRb, objPos, Quaternion.identity);
			}

            // The body is held kinematic while its pose is set and only afterwards takes the saved
            // flag, which is also handed to the ItemFunctions component the prefab must carry.
            objBody.isKinematic = true;

            objBody.position = objPos;
            objBody.rotation = Quaternion.Euler(objRot);
            objBody.gameObject.GetComponent<ItemFunctions>().m_ObjectIsKinematic = objKinematic;
			objBody.isKinematic = objKinematic;
            objBody.useGravity = objUseGravity;
            objBody.velocity = objVelocity;
            // Renaming to the element name removes Unity's "(Clone)" suffix, so a later Save
            // writes the same prefab name.
            objBody.name = n.Name;

			foreach (XmlNode cn in n.ChildNodes)  {
				Vector3 childPos = new Vector3(GetFloat(cn, "Px"), GetFloat(cn, "Py"), GetFloat(cn, "Pz"));
				Vector3 childRot = new Vector3(GetFloat(cn, "Rx"), GetFloat(cn, "Ry"), GetFloat(cn, "Rz"));

				GameObject childPrefab = Resources.Load<GameObject>(cn.Name);
				if (childPrefab == null)
					continue;

				GameObject childObject = Instantiate(childPrefab, Vector3.zero, Quaternion.identity);

				Rigidbody childBody = childObject.GetComponent<Rigidbody>();
				// Child Rigidbodies are removed, except on HoverBall objects, which keep theirs.
				if (childBody != null && childObject.tag != "HoverBall")  {
					childBody.isKinematic = true;
					Destroy(childBody);
				}
				
				childObject.transform.SetParent(objBody.transform);
				childObject.transform.localPosition = childPos;
				childObject.transform.localRotation = Quaternion.Euler(childRot);
				childObject.name = cn.Name;
			}
		}
		reader.Close();
	}

	private XmlAttribute attribute(string name, XmlDocument doc, float value)	{
		XmlAttribute attribute = doc.CreateAttribute(name);
		// ToString here and float.Parse in GetFloat both use the current culture's number format.
		attribute.Value = value.ToString();
		return attribute;
	}

	private XmlAttribute attribute(string name, XmlDocument doc, int value)  {
		XmlAttribute attribute = doc.CreateAttribute(name);
		attribute.Value = value.ToString();
		return attribute;
	}

	private XmlAttribute attribute(string name, XmlDocument doc, bool value)  {
		XmlAttribute attribute = doc.CreateAttribute(name);
		attribute.Value = value.ToString();
		return attribute;
	}
    private XmlAttribute attribute(string name, XmlDocument doc, string value)
    {
        XmlAttribute attribute = doc.CreateAttribute(name);
        attribute.Value = value;
        return attribute;
    }

	/// <summary>
	/// A missing attribute or unreadable text gives 0 instead of an error.
	/// </summary>
	private float GetFloat(XmlNode node, string name)  {
		try  {
			return float.Parse(node.Attributes[name].Value);
		}  catch  {
			return 0f;
		}
	}

	private int GetInt(XmlNode node, string name)  {
		try  {
			return int.Parse(node.Attributes[name].Value);
		}  catch  {
			return 0;
		}
	}

	/// <summary>
	/// A missing or unreadable attribute reads as false; "True" and "False", as written by the bool
	/// overload, parse normally.
	/// </summary>
	private bool GetBool(XmlNode node, string name)  {
		try  {
			return bool.Parse(node.Attributes[name].Value);
		}  catch  {
			return false;
		} 
	}
}
