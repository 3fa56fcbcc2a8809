/*
 * Network-synced behaviour for a carried item or a vehicle object. Awake caches the Rigidbody and,
 * by tag, the matching vehicle component, which the seat RPCs then call. The owner streams two
 * flags, taken and kinematic, and other clients reapply them to the Rigidbody through DataUpdate.
 * GetObject, DropObject and SetObjectKinematick change a flag and the body together on the local
 * side.
 */
using UnityEngine;

public class ItemFunctions : Photon.MonoBehaviour
{
    public string m_NameObject;
    public bool m_Take;
    //-------------Спаун----------------
    public bool isBuild; //если тру то это постройка
    public float deltaY; //высота спауна
    public Vector3 sizeSpawn; //размер спауна        
    //-------------------Двери--------------
    public OpenDoor s_OpenDoor; // Ссылка на дверь
    //-------------функции транпорта
    [HideInInspector]
    public CarFunctions s_CarFunct;
    [HideInInspector]
    public HelicopterFunctions s_HellicopterFunct;
    //-----------гравитация-----------------------------
    public bool m_ObjectIsKinematic;
    public Rigidbody m_Rigidibody;
    public SitDownItem s_SitDownItem;
    [HideInInspector]
    public BikeFunction s_BikeFunct;
    [HideInInspector]
    public TankFunctions s_TankFunct;

    void Awake()
    {


        m_Rigidibody = GetComponent<Rigidbody>();

        // A tag without a case here throws, so every object carrying this component needs one of
        // these tags. Only Item objects are renamed to m_NameObject.
        switch (gameObject.tag)
        {
            case "Item":
                name = m_NameObject;
                break;
            case "Car":
                s_CarFunct = GetComponent<CarFunctions>();
                break;
            case "Helicopter":
                s_HellicopterFunct = GetComponent<HelicopterFunctions>();
                break;
            case "Bike":
                s_BikeFunct = GetComponent<BikeFunction>();
                break;
            case "Tank":
                s_TankFunct = GetComponent<TankFunctions>();
                break;
            case "AirCraft":
                break;
            case "Ship":
                break;
            case "Turel":
                break;
            default:
                throw new System.Exception("unknown tag on " + gameObject.name);
        }



    }
    void Start()
    {

    }

    void Update()
    {

        // In an online room, Item objects owned by another client have rotation frozen every
        // frame. Their flags arrive through OnPhotonSerializeView.
        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode && PlayerMain.Instance != null &&
         gameObject.tag == "Item" && !photonView.isMine)
            {
                m_Rigidibody.freezeRotation = true;
            }



    }





    #region ------Для транспорта-------
    [PunRPC]
    void SitDownVechile(string playerName)
    {

        if (gameObject.tag == "Car")
        {
            s_CarFunct.SitDownCar(playerName);
        }
        if (gameObject.tag == "Bike")
        {
            s_BikeFunct.SitDownCar(playerName);
        }
        if (gameObject.tag == "Helicopter")
        {
            s_HellicopterFunct.SitDownCar(playerName);
        }
        if(gameObject.tag == "Tank")
        {
            s_TankFunct.SitDownCar(playerName);
        }




    }
    [PunRPC]
    void ExitVechile(string playerName)
    {
        if (gameObject.tag == "Car")
        {
            s_CarFunct.ExitCar(playerName);
        }
        if (gameObject.tag == "Bike")
        {
            s_BikeFunct.ExitCar(playerName);
        }
        if (gameObject.tag == "Helicopter")
        {
            s_HellicopterFunct.ExitCar(playerName);
        }
        if (gameObject.tag == "Tank")
        {
            s_TankFunct.ExitCar(playerName);
        }

    }
    #endregion
    /// <summary>
    /// owner is not used. Only gravity is turned off, and the kinematic state is left as it was.
    /// </summary>
    public void GetObject(GameObject owner)
    {
        m_Take = true;
        m_Rigidibody.useGravity = false;
    }
    public void DropObject()
    {
        m_Take = false;
        m_Rigidibody.useGravity = true;
    }
    /// <summary>
    /// Unlike DropObject, this leaves gravity untouched. The body changes only when DataUpdate runs
    /// after the next received update.
    /// </summary>
    [PunRPC]
    public void DropObjectWhenDisconect()
    {
        m_Take = false;
    }

    public void SetObjectKinematick(bool active)
    {
        m_ObjectIsKinematic = active;
        m_Rigidibody.isKinematic = active;
    }

    /// <summary>
    /// Taken objects hang without gravity, and isKinematic mirrors m_ObjectIsKinematic.
    /// </summary>
    public void DataUpdate()
    {
        m_Rigidibody.isKinematic = m_ObjectIsKinematic;

        if (m_Take)
        {
            m_Rigidibody.useGravity = false;
        }
        else
        {
            m_Rigidibody.useGravity = true;
        }

        if (m_ObjectIsKinematic)
        {
            m_Rigidibody.isKinematic = true;
        }
        else
        {
            m_Rigidibody.isKinematic = false;
        }
    }

    /// <summary>
    /// Read order must match write order, m_Take then m_ObjectIsKinematic. The reader applies both
    /// at once through DataUpdate.
    /// </summary>
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(m_Take);
            stream.SendNext(m_ObjectIsKinematic);
        }
        else
        {
            m_Take = (bool)stream.ReceiveNext();
            m_ObjectIsKinematic = (bool)stream.ReceiveNext();
            DataUpdate();
        }
    }

    void OnDisable()
    {
        // There is no ownership check, so this runs on every client where the Item is disabled,
        // not only the owner.
        if (gameObject.tag == "Item" && PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            RoomPropertyFunction.RemoveItemScore();
        }
    }

    void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        // Runs on the owning client when any player leaves. Which player left is not checked, so
        // the taken flag is cleared whoever disconnected.
        if (gameObject.tag == "Item" && photonView.isMine && gameObject != null)
        {
            m_Take = false;
        }
    }

   

}
