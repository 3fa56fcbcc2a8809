/*
 * Drives a networked object that is either a carriable item or a vehicle, as chosen by its tag:
 * Item, Car, Bike, Airplane, Helicopter or Tank. Awake caches the tag's vehicle components and
 * fills playerInCar with empty seats. SitDownCar, ExitCar and disconnects change the seats, and
 * seat 0 is treated as the driver's. Update sets Rigidbody.isKinematic each frame from the held,
 * occupied and kinematic flags. The owner streams flags, hit points and seats, and other clients
 * apply them through SetOther. TakeDamage lowers hit points, and at zero OnDeath blasts nearby
 * bodies and later destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using UnityStandardAssets.Vehicles.Aeroplane;

public class ItemsFunctions : Photon.MonoBehaviour
{
    public Vector3 MaxScale;
    public Vector3 CameraTransformPivot;
    public Quaternion CameraQuaternionPivot;
    public Vector3 MinScale = Vector3.zero;

    public string m_NameObject;
    /// <summary>
    /// Set while the object is held or driven; SetOther turns gravity off while it is true.
    /// </summary>
    public bool m_Take = false;
    public bool m_Dead = false;
    public bool m_PlayerInCar;
    public bool m_ObjectIsKinematic = false;
    /// <summary>
    /// Set by GetObject and cleared by DropObject; while it is true, Update keeps the Rigidbody
    /// kinematic.
    /// </summary>
    public bool m_TakeGravyPushkoi;
    /// <summary>
    /// Seat count. Awake appends this many empty strings to playerInCar for every vehicle tag, and
    /// the seat loops below run up to this bound.
    /// </summary>
    public int m_maxPlayersInCar;
    private CarController s_CarController;
    private CarUserControl s_CarUserControl;
    /// <summary>
    /// Player object passed to SitDownOrQuitInCar. Update compares it with the local player to
    /// decide whether this client simulates the body, and OnDisable ejects it.
    /// </summary>
    private GameObject playerOwner;
    private CarAudio s_CarAudio;
    private Rigidbody m_Rigidbody;

   
    public float maxVechilesHP = 1000f;
    /// <summary>
    /// Set to maxVechilesHP in Awake only on the owner or offline; other clients receive it through
    /// OnPhotonSerializeView.
    /// </summary>
    public float VechilesHP;

    private AeroplaneController s_AeroplaneController;
    private AeroplaneControlSurfaceAnimator s_AeroplaneSurfaceAnimator;
    private AeroplaneAudio s_AeroplaneAudio;
    private AeroplaneUserControl2Axis s_AeroplaneUserControl2Axis;


    private HelicopterController s_HelicopterController;

    private BikeController s_BikeController;
    private Biker_Mecanim s_BikerMecanim;
    private BikeSound s_BikeSound;
    public GameObject Biker;
    public SkinnedMeshRenderer m_PlayerBikeMeshRender;
    public int currentSkinsPlayer = 0;

    private RTCTankController S_TankController;
    public RTCTankGunController s_TankGunContoller;
    private RTCTankAudio s_TankAudio;

    /// <summary>
    /// Damage at the explosion centre; CalculateDamage scales it down linearly to zero at
    /// m_ExplosionRadius.
    /// </summary>
    private float m_MaxDamage = 300f;
    public LayerMask m_TankMask;
    public GameObject Item_Explosion;
    /// <summary>
    /// Overwritten for each target in OnDeath before that target's AddExplosionForce call.
    /// </summary>
    private float m_ExplosionForce = 1000f;
    private float m_ExplosionRadius = 10f;

    /// <summary>
    /// Integer written to the door Animator's OperOrCloseDoor parameter and synced to other
    /// clients.
    /// </summary>
    public int OpenOrCloseDoor;
    public Animator m_Door;
    /// <summary>
    /// Seat list of player names. An empty string marks a free seat, index 0 is the driver, and
    /// SortPlayer keeps occupied seats packed at the front.
    /// </summary>
    public List<string> playerInCar;

    private void Awake()
    {
        // Items have no hit points. Vehicles start at full health offline, or online only on the
        // owning client; non-owners get the value from the stream.
        if (gameObject.tag != "Item")
        {
            if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
            {
                if (photonView.isMine)
                {
                    VechilesHP = maxVechilesHP;
                }
            }
            else
            {
                VechilesHP = maxVechilesHP;
            }
        }

        if (gameObject.tag == "Car")
        {
            // Each vehicle branch appends one empty seat per m_maxPlayersInCar, which the seat
            // loops elsewhere rely on as the list length.
            for (int i = 0; i < m_maxPlayersInCar; i++)
            {
                playerInCar.Add(string.Empty);
            }
            s_CarController = GetComponent<CarController>();          
            s_CarUserControl =GetComponent<CarUserControl>();
            s_CarAudio = GetComponent<CarAudio>();

            // The coroutine is started by name, so stopping it by name first keeps only one copy
            // running.
            StopCoroutine("IESetOther");
            StartCoroutine("IESetOther");
        }

        if (gameObject.tag == "Bike")
        {
            for (int i = 0; i < m_maxPlayersInCar; i++)
            {
                playerInCar.Add(string.Empty);
            }
            s_BikeController = GetComponent<BikeController>();
            s_BikerMecanim = Biker.GetComponent<Biker_Mecanim>();
            s_BikeSound = GetComponent<BikeSound>();
        }

        if (gameObject.tag == "Airplane")
        {
            for (int i = 0; i < m_maxPlayersInCar; i++)
            {
                playerInCar.Add(string.Empty);
            }
            s_AeroplaneController = GetComponent<AeroplaneController>();
            s_AeroplaneAudio = GetComponent<AeroplaneAudio>();
            s_AeroplaneSurfaceAnimator = GetComponent<AeroplaneControlSurfaceAnimator>();
            s_AeroplaneUserControl2Axis = GetComponent<AeroplaneUserControl2Axis>();
        }

        if (gameObject.tag == "Helicopter")
        {
            for (int i = 0; i < m_maxPlayersInCar; i++)
            {
                playerInCar.Add(string.Empty);
            }       
            s_HelicopterController = GetComponent<HelicopterController>();
        }

        if (gameObject.tag == "Tank")
        {

            for (int i = 0; i < m_maxPlayersInCar; i++)
            {
                playerInCar.Add(string.Empty);
            }
            S_TankController = GetComponent<RTCTankController>();
            s_TankAudio = GetComponent<RTCTankAudio>();



            StopCoroutine("IESetOther");
            StartCoroutine("IESetOther");

        }


        // Fetched before SetOther, which reads and writes it.
        m_Rigidbody = GetComponent<Rigidbody>();

        if (gameObject.tag == "Item")
        {
            // Items take their GameObject name from m_NameObject.
            name = m_NameObject;
        }


        // Applies the initial kinematic, door, gravity and biker state.
        SetOther();
    }

   

    /// <summary>
    /// Gives vehicle controllers their start-up pass without leaving them active. A car controller
    /// is enabled for 0.1 s, so Unity can call its Start, and is then switched off until
    /// SitDownOrQuitInCar enables it for a driver. A tank's controller and gun controller instead
    /// get Start called directly.
    /// </summary>
    private IEnumerator IESetOther()
    {

        if (gameObject.tag == "Car")
        {
            s_CarController.enabled = true;
            yield return new WaitForSeconds(0.1f);
            s_CarController.enabled = false;
        }
        if (gameObject.tag == "Tank")
        {
            S_TankController.Start();
            s_TankGunContoller.Start();
        }
    }

    /// <summary>
    /// Called directly offline or as an RPC. Hit points may go below zero, and the m_Dead check
    /// skips OnDeath once it is set, locally or from the stream. Example: at 1000 hit points, hits
    /// of 600 and then 500 leave -100 and trigger OnDeath on the second hit.
    /// </summary>
    [PunRPC]
    public void TakeDamage(float amount)
    {
        VechilesHP -= amount;
        if (VechilesHP <= 0f && !m_Dead)
        {
            OnDeath();
        }
    }
    /// <summary>
    /// Pushes every distinct Rigidbody on m_TankMask within m_ExplosionRadius, damages vehicles and
    /// Player-tagged bodies by distance, and spawns the explosion prefab. It also ejects and kills
    /// a local occupant, and the owner destroys the object 5 s later.
    /// </summary>
    private void OnDeath()
    {
        m_Dead = true;
        Collider[] colliders = Physics.OverlapSphere(transform.position, m_ExplosionRadius, m_TankMask);
        List<Rigidbody> hitRigidbodies = new List<Rigidbody>();

        for (int i = 0; i < colliders.Length; i++)
        {
            int damageV = 0;
            // The Rigidbody is looked up on the collider's root transform first and on the
            // collider itself as a fallback. hitRigidbodies keeps a body with several colliders
            // from being handled twice.
            Rigidbody targetRigidbody = GetPerent(colliders[i].transform).GetComponent<Rigidbody>();
            if (!targetRigidbody)
            {
                targetRigidbody = colliders[i].GetComponent<Rigidbody>();
            }
            if (!targetRigidbody || hitRigidbodies.Contains(targetRigidbody))
            {                
                continue;
            }
            hitRigidbodies.Add(targetRigidbody);

            if (targetRigidbody.tag == "Car" || targetRigidbody.tag == "Airplane" || targetRigidbody.tag == "Helicopter" || targetRigidbody.tag == "Bike" || targetRigidbody.tag == "Tank")
            {
                damageV = 1;
            }

            // Vehicles and other bodies get a force of 100000, and Player-tagged bodies get 8000.
            if (damageV == 1)
            {
                m_ExplosionForce = 100000;
            }
            else if (targetRigidbody.gameObject.tag == "Player")
            {
                m_ExplosionForce = 8000f;
            }
            else
            {
                m_ExplosionForce = 100000f;

            }
            PlayerHealth targetHealth = targetRigidbody.GetComponent<PlayerHealth>();

            if (targetRigidbody.tag == "Car" || targetRigidbody.tag == "Airplane" || targetRigidbody.tag == "Helicopter" || targetRigidbody.tag == "Bike" || targetRigidbody.tag == "Tank")
            {
                targetRigidbody.AddExplosionForce(m_ExplosionForce, transform.position, m_ExplosionRadius);
                // The exploding vehicle is pushed too, but it never damages itself.
                if (targetRigidbody.gameObject == gameObject)
                {
                    continue;
                }
                float damage = CalculateDamage(targetRigidbody.position);
                ItemsFunctions targetHel = targetRigidbody.transform.GetComponent<ItemsFunctions>();
                // Online, only the client that owns the target vehicle sends the damage RPC to all
                // clients; offline, the damage is applied directly.
                if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
                {
                    if (targetHel.photonView.isMine)
                    {
                        targetHel.photonView.RPC("TakeDamage", PhotonTargets.All, damage);
                    }
                }
                else
                {
                    targetHel.TakeDamage(damage);
                }
                continue;
            }
            // Bodies without PlayerHealth are only pushed.
            if (!targetHealth)
            {
                targetRigidbody.AddExplosionForce(m_ExplosionForce, transform.position, m_ExplosionRadius);
                continue;
            }
            // Dead players are no longer pushed.
            if (!targetHealth.m_Dead)
            {
                targetRigidbody.AddExplosionForce(m_ExplosionForce, transform.position, m_ExplosionRadius);
            }

            float damageplayer = CalculateDamage(targetRigidbody.position);

            if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
            {
                if (targetHealth.photonView.isMine)
                {
                    // Only Player-tagged bodies take health damage; other PlayerHealth holders are
                    // just pushed.
                    if (targetRigidbody.gameObject.tag == "Player")
                    {
                        targetHealth.photonView.RPC("TakeDamage", PhotonTargets.All, damageplayer);
                    } 
                   
                }
            }
            else
            {
                if (targetRigidbody.gameObject.tag == "Player")
                {
                    targetHealth.TakeDamage(damageplayer);
                }
            }
        }
        Instantiate(Item_Explosion, transform.position, transform.rotation);

        // If the local player is in a vehicle and sits in any seat of this one, PlayerSetup's exit
        // and death coroutines are restarted on this client.
        if (Manager.Instance.s_PlayerSetup != null && Manager.Instance.s_PlayerSetup.m_InCar)
        {
            for (int i = 0; i < m_maxPlayersInCar; i++)
            {
                if (playerInCar[i] == PhotonNetwork.playerName)
                {
                    Manager.Instance.s_PlayerSetup.StopCoroutine("IEOutWithCar");
                    Manager.Instance.s_PlayerSetup.StartCoroutine("IEOutWithCar");
                    Manager.Instance.s_PlayerSetup.StopCoroutine("IEDead");
                    Manager.Instance.s_PlayerSetup.StartCoroutine("IEDead");
                    break;

                }
            }
        }
        // Only the owner schedules the destruction.
        if (photonView.isMine)
        {
            StopCoroutine("DestroyTankWhenDead");
            StartCoroutine("DestroyTankWhenDead");
        }

    }


    /// <summary>
    /// After 5 s, removes the object through PhotonNetwork.Destroy in an online room, or locally
    /// otherwise. Every vehicle tag goes through this, not only tanks.
    /// </summary>
    private IEnumerator DestroyTankWhenDead()
    {
        yield return new WaitForSeconds(5f);

        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
            PhotonNetwork.Destroy(gameObject);
        else
            Destroy(gameObject);

    }

    /// <summary>
    /// Walks up the parents recursively and returns the root; a transform with no parent is
    /// returned as it is.
    /// </summary>
    private Transform GetPerent(Transform tr)
    {

        if (tr.parent == null)
        {
            return tr;
        }
        else
            return GetPerent(tr.parent);
    }

    /// <summary>
    /// Recomputes Rigidbody.isKinematic every frame, so the flags decide it, and a direct edit is
    /// overwritten on the next frame.
    /// </summary>
    private void Update()
    {
        // Base rule: an object flagged kinematic stays kinematic only while nobody drives it.
        if (m_ObjectIsKinematic && !m_PlayerInCar)
        {
            m_Rigidbody.isKinematic = true;
        }
        else
        {
            m_Rigidbody.isKinematic = false;
        }

            if (Manager.Instance.s_PlayerSetup != null)
            {
            // When the local player exists, a vehicle occupied by someone else and any held object
            // are made kinematic, so this client does not simulate them. Otherwise the body is
            // freed unless m_ObjectIsKinematic holds it.
            if ((gameObject.tag != "Item" && m_PlayerInCar && Manager.Instance.s_PlayerSetup.gameObject != playerOwner) || m_TakeGravyPushkoi)
            {
                m_Rigidbody.isKinematic = true;
            }
            else if (m_ObjectIsKinematic == false)
            {
                m_Rigidbody.isKinematic = false;
            }
            }

        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode && Manager.Instance.s_PlayerSetup != null)
        {        
            // Items owned by another client have their rotation frozen; items stop here.
            if (gameObject.tag == "Item" && !photonView.isMine)
            {
                m_Rigidbody.freezeRotation = true;
                
            }
            if (gameObject.tag == "Item")
                return;
            // The helicopter engine sound plays as 2D (spatialBlend 0) for the driver in seat 0
            // and as positional 3D for everyone else.
            if (playerInCar[0] == PhotonNetwork.playerName && gameObject.tag == "Helicopter" && m_PlayerInCar)
            {
                s_HelicopterController.HelicopterSound.spatialBlend = 0f;
            }
            else if (gameObject.tag == "Helicopter")
            {
                s_HelicopterController.HelicopterSound.spatialBlend = 1f;
            }
         
        }
    }

    /// <summary>
    /// Marks the object held. m_TakeGravyPushkoi makes Update keep it kinematic, and gravity is
    /// turned off; DropObject reverses both.
    /// </summary>
    public void GetObject(GameObject owner)
    {
        m_Take = true;
        m_TakeGravyPushkoi = true;
        m_Rigidbody.useGravity = false;
    }

    /// <summary>
    /// Stores the door state and sets the Animator parameter. The stored value is streamed to other
    /// clients and reapplied there by SetOther.
    /// </summary>
    public void OpenOrClodeDoor(int CloseOpenDr)
    {
        OpenOrCloseDoor = CloseOpenDr;
        m_Door.SetInteger("OperOrCloseDoor", OpenOrCloseDoor);
    }

    /// <summary>
    /// Switches the car or helicopter controllers on and off within one call, calling the car
    /// controller's Start in between. A fresh vehicle is thereby initialised but left disabled
    /// until someone sits in it.
    /// </summary>
    public void WhenSpawnObject()
    {
        if (gameObject.tag == "Car")
        {
            bool isactive = true;
            s_CarController.enabled = isactive;
            s_CarUserControl.enabled = isactive;
            s_CarController.Start();
            isactive = false;
            s_CarController.enabled = isactive;
            s_CarUserControl.enabled = isactive;
        }
        if (gameObject.tag == "Helicopter")
        {
            bool isactive = true;
            s_HelicopterController.enabled = isactive;
            isactive = false;
            s_HelicopterController.enabled = isactive;
        }

    }

    /// <summary>
    /// Enters (active true) or leaves (false) the vehicle for owner. Only the driver changes
    /// m_PlayerInCar, m_Take and m_ObjectIsKinematic, but the tag's control, audio and animation
    /// components are toggled for any seat. numberSkin is used only for bikes.
    /// </summary>
    public void SitDownOrQuitInCar(bool active, bool driver, GameObject owner, int numberSkin)
    {
        if (driver)
        {
            m_PlayerInCar = active;
            m_Take = active;
            m_ObjectIsKinematic = active;
        }
        playerOwner = owner;
        if (gameObject.tag == "Car")
        {
            s_CarController.enabled = active;
            s_CarUserControl.enabled = active;
            s_CarAudio.enabled = active;
        }

        if (gameObject.tag == "Tank")
        {

            S_TankController.enabled = active;
            s_TankGunContoller.enabled = active;
            s_TankAudio.enabled = active;
        }

        if (gameObject.tag == "Airplane")
        {
            s_AeroplaneController.enabled = active;
            s_AeroplaneSurfaceAnimator.enabled = active;
            s_AeroplaneUserControl2Axis.enabled = active;
            s_AeroplaneAudio.enabled = active;
        }

        if (gameObject.tag == "Helicopter")
        {
            // Engine force is zeroed on both entering and leaving, so no thrust carries over.
            s_HelicopterController._engineForce = 0;
            s_HelicopterController.EngineForce = 0;
            s_HelicopterController.enabled = active;
        }

        if (gameObject.tag == "Bike")
        {
            s_BikeController.enabled = active;
            s_BikeSound.enabled = active;        
            currentSkinsPlayer = numberSkin;
            // An out-of-range skin index keeps the rider's current material.
            if (IsIndexInRange(Manager.Instance.m_PlayerMaterial, currentSkinsPlayer))
            {
                m_PlayerBikeMeshRender.material = Manager.Instance.m_PlayerMaterial[currentSkinsPlayer];
            }
            Biker.SetActive(active);
        }
    }


    /// <summary>
    /// Counts the non-empty seats; for example, seats A, empty, B give 2.
    /// </summary>
    public int PlayerInCarCurrent()
    {
        int players = 0;
        foreach (string p in playerInCar)
        {
            if (p != string.Empty)
            {
                players++;
            }
        }
        return players;
    }

    /// <summary>
    /// True when the local player's Photon name is in seat 0; false when the seat list is empty.
    /// </summary>
    public bool CarDriver()
    {
        if (playerInCar.Count > 0)
        {
            if (playerInCar[0] == PhotonNetwork.playerName)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Bubbles empty seats to the end while keeping the occupied ones in order, so after someone
    /// leaves, the next passenger moves into seat 0. Example: empty, A, empty, B becomes A, B,
    /// empty, empty. Count passes are enough for any arrangement.
    /// </summary>
    private void SortPlayer()
    {
        string nameString = string.Empty;
        for (int i = 0; i < playerInCar.Count; i++)
        {
            for (int j = 0; j < playerInCar.Count - 1; j++)
            {

                if (playerInCar[j] == string.Empty)
                {
                    nameString = playerInCar[j + 1];
                    playerInCar[j + 1] = playerInCar[j];
                    playerInCar[j] = nameString;
                }
            }
        }
    }

    /// <summary>
    /// With true, requests Photon ownership and marks the object taken and driven. False does
    /// nothing, so losing seat 0 does not release ownership here.
    /// </summary>
    private void OwnerShip(bool active)
    {
        if (active)
        {
            photonView.RequestOwnership();
            m_Take = active;
            m_PlayerInCar = active;
        }
    }

    /// <summary>
    /// Puts the name in the first free seat unless it is already seated; when every seat is taken,
    /// nothing changes.
    /// </summary>
    [PunRPC]
    private void SitDownCar(string playerName)
    {
        if (!playerInCar.Contains(playerName))
        {
            for (int i = 0; i < m_maxPlayersInCar; i++)
            {
                if (playerInCar[i] == string.Empty)
                {
                    playerInCar[i] = playerName;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Frees the player's seat, packs the rest and, if the local player is now in seat 0, takes
    /// ownership. Example: with seats A, B, A exits, and B's client finds B in seat 0 and requests
    /// ownership.
    /// </summary>
    [PunRPC]
    private void ExitCar(string playerName)
    {
        if (playerInCar.Contains(playerName))
        {

            for (int i = 0; i < m_maxPlayersInCar; i++)
            {
                if (playerInCar[i] == playerName)
                {
                    playerInCar[i] = string.Empty;
                    break;
                }
            }
        }
        SortPlayer();
        OwnerShip(CarDriver());

    }

    /// <summary>
    /// Online, a disabled item calls RoomPropertyFunction.RemoveItemScore. A disabled vehicle with
    /// an owner passes its current velocity to that player's PlayerSetup.OutWithCar.
    /// </summary>
    private void OnDisable()
    {
        if (gameObject.tag == "Item" && PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            RoomPropertyFunction.RemoveItemScore();
        }
        
        if (gameObject.tag == "Car" || gameObject.tag == "Airplane" || gameObject.tag == "Helicopter" || gameObject.tag == "Bike" || gameObject.tag == "Tank")
        {
            if (playerOwner != null)
            {
                playerOwner.GetComponent<PlayerSetup>().OutWithCar(gameObject, m_Rigidbody.velocity);
            }
        }
    }

    /// <summary>
    /// Clears the departed player's seat, and drops m_PlayerInCar if it was seat 0. It resets the
    /// held and driven flags on objects this client owns, then packs the seats and lets the local
    /// player take ownership if now in seat 0.
    /// </summary>
    private void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        if (playerInCar.Contains(otherPlayer.name) && gameObject.tag == "Car" ||
            playerInCar.Contains(otherPlayer.name) && gameObject.tag == "Airplane" ||
            playerInCar.Contains(otherPlayer.name) && gameObject.tag == "Helicopter" ||
            playerInCar.Contains(otherPlayer.name) && gameObject.tag == "Bike" ||
            playerInCar.Contains(otherPlayer.name) && gameObject.tag == "Tank" 
            )
        {
            for (int i = 0; i < m_maxPlayersInCar; i++)
            {
                if (playerInCar[i] == otherPlayer.name)
                {
                    playerInCar[i] = string.Empty;
                    if (i==0)
                    {
                        m_PlayerInCar = false;
                    }
                    break;
                }
            }           
        }
        if (gameObject.tag == "Item" || gameObject.tag == "Car" || gameObject.tag == "Helicopter" || gameObject.tag == "Bike" || gameObject.tag == "Tank" )
        {
            if (photonView.isMine && gameObject != null)
            {
                m_Take = false;
                m_PlayerInCar = false;
            }
        }
        SortPlayer();
        OwnerShip(CarDriver());

    }


    /// <summary>
    /// Undoes GetObject: clears the held flags, restores gravity and forgets the owner.
    /// </summary>
    public void DropObject()
    {
        m_Take = false;
        m_TakeGravyPushkoi = false;
        m_Rigidbody.useGravity = true;
        playerOwner = null;
    }

    /// <summary>
    /// Clears the held and driven flags; unlike DropObject, it leaves gravity and playerOwner
    /// alone.
    /// </summary>
    [PunRPC]
    public void DropObjectWhenDisconect()
    {
        m_Take = false;
        m_PlayerInCar = false;
    }

    /// <summary>
    /// Only stores the flag; Update applies it to the Rigidbody.
    /// </summary>
    public void SetObjectKinematick(bool active)
    {
        m_ObjectIsKinematic = active;
    }

    /// <summary>
    /// Applies the current fields to the scene: Rigidbody kinematic and gravity, the door Animator
    /// parameter and, for bikes, the rider's visibility and skin. It runs at the end of Awake and
    /// after each received stream update.
    /// </summary>
    private void SetOther()
    {
        m_Rigidbody.isKinematic = m_ObjectIsKinematic;
        if (m_Door != null)
        {
            m_Door.SetInteger("OperOrCloseDoor", OpenOrCloseDoor);
        }
        if (m_Take)
        {
            m_Rigidbody.useGravity = false;
        }
        else
        {
            m_Rigidbody.useGravity = true;
        }

        if (m_PlayerInCar && gameObject.tag == "Bike")
        {
            if (IsIndexInRange(Manager.Instance.m_PlayerMaterial, currentSkinsPlayer))
            {
                m_PlayerBikeMeshRender.material = Manager.Instance.m_PlayerMaterial[currentSkinsPlayer];
            }
            Biker.SetActive(true);
        }
        else if (!m_PlayerInCar && gameObject.tag == "Bike")
        {
            Biker.SetActive(false);
        }

    }

    /// <summary>
    /// The owner writes and other clients read the same values in the same order, so changing one
    /// side shifts every later read. The order is m_Take and m_ObjectIsKinematic, then for vehicles
    /// m_PlayerInCar, m_Dead, hit points, helicopter engine force, bike skin and one name per seat,
    /// then door state. Example: a 4-seat car without a door sends 2 + 3 + 4 = 9 values.
    /// </summary>
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(m_Take);
            stream.SendNext(m_ObjectIsKinematic);
            if (gameObject.tag == "Car" || gameObject.tag == "Airplane" || gameObject.tag == "Helicopter" || gameObject.tag == "Bike" || gameObject.tag == "Tank")
            {
                stream.SendNext(m_PlayerInCar);
                stream.SendNext(m_Dead);
                stream.SendNext(VechilesHP);
                if (gameObject.tag == "Helicopter")
                {
                    stream.SendNext(s_HelicopterController.EngineForce);
                }
                if (gameObject.tag == "Bike")
                {
                    stream.SendNext(currentSkinsPlayer);
                }
                // Both sides must have the same playerInCar length, which Awake builds from
                // m_maxPlayersInCar.
                for (int i = 0; i < playerInCar.Count; i++)
                {
                    stream.SendNext(playerInCar[i]);
                }
               
            }
            if (m_Door != null)
            {
                stream.SendNext(OpenOrCloseDoor);
                // The writer also applies the door state to its own Animator on each send.
                m_Door.SetInteger("OperOrCloseDoor", OpenOrCloseDoor);
            }

        }
        else
        {
            m_Take = (bool)stream.ReceiveNext();
            m_ObjectIsKinematic = (bool)stream.ReceiveNext();
            // Applied at once, and again by SetOther below.
            m_Rigidbody.isKinematic = m_ObjectIsKinematic;
            if (gameObject.tag == "Car" || gameObject.tag == "Airplane" || gameObject.tag == "Helicopter" || gameObject.tag == "Bike" || gameObject.tag == "Tank")
            {
                m_PlayerInCar = (bool)stream.ReceiveNext();
                m_Dead = (bool)stream.ReceiveNext();
                VechilesHP = (float)stream.ReceiveNext();
                if (gameObject.tag == "Helicopter")
                {
                    s_HelicopterController.EngineForce = (float)stream.ReceiveNext();
                }
                if (gameObject.tag == "Bike")
                {
                    currentSkinsPlayer = (int)stream.ReceiveNext();
                }

                for (int i = 0; i < playerInCar.Count; i++)
                {
                    playerInCar[i] = (string)stream.ReceiveNext();
                }
            }
            if (m_Door != null)
            {
                OpenOrCloseDoor = (int)stream.ReceiveNext();
            }

            SetOther();
        }
    }

    /// <summary>
    /// False for a null list, a negative index, or one at or past Count; with Count 3, only 0 to 2
    /// pass.
    /// </summary>
    private static bool IsIndexInRange(IList list, int index)
    {
        return list != null && index >= 0 && index < list.Count;
    }

    /// <summary>
    /// Linear falloff from this object to the target's Rigidbody position: (10 - d) / 10 * 300,
    /// clamped at zero. Example: d = 4 gives 0.6 * 300 = 180, and d = 10 or more gives 0.
    /// </summary>
    float CalculateDamage(Vector3 targetPosition)
    {
        Vector3 explosionToTarget = targetPosition - transform.position;
        float explosionDistance = explosionToTarget.magnitude;

        float relativeDistance = (m_ExplosionRadius - explosionDistance) / m_ExplosionRadius;
        float damage = relativeDistance * m_MaxDamage;
        damage = Mathf.Max(0f, damage);

        return damage;
    }

}
