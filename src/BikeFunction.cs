/*
 * Links a bike's controller, rider animator and sound to the shared Transport seat logic and
 * network sync. Entering or leaving as driver turns these components on or off and brakes both
 * wheels. The rider model shows only while b_PlayerInCar is true. The player's skin index chooses
 * the bike material and is streamed to remote copies.
 */
using UnityEngine;

public class BikeFunction : Transport, IExplodable {

    private BikeController s_BikeController;
    public Biker_Mecanim s_BikerMecanim;
    private BikeSound s_BikeSound;
    [HideInInspector]
    public GameObject Biker;

    public Vector3 CameraTransformPivot = new Vector3(0, 0, 0);

    public SkinnedMeshRenderer m_PlayerBikeMeshRender;
    public int currentSkinsPlayer;

    protected override void Awake()
    {
        base.Awake();
        s_BikeController =  GetComponent<BikeController>();
        Biker = s_BikerMecanim.gameObject;
        s_BikeSound = GetComponent<BikeSound>();
    }

    protected override void Start()
    {
        base.Start();

        // Only the owner, or a single-player game, reads the skin from the game manager; other
        // copies get it from the stream.
        if(photonView.isMine || GameManager.Instance.single)
        {
            currentSkinsPlayer = GameManager.Instance.currentPlayerskin;
        }
    }

    /// <summary>
    /// Cuts motor torque and applies a brake torque of 1500 on both wheels, so the bike holds still
    /// when entered or left.
    /// </summary>
    public void SetWheelsTorque()
    {
        s_BikeController.coll_rearWheel.motorTorque = 0;
        s_BikeController.coll_rearWheel.brakeTorque = 1500;
        s_BikeController.coll_frontWheel.motorTorque = 0;
        s_BikeController.coll_frontWheel.brakeTorque = 1500;
    }

    public override void SitDownOrQuitInCar(bool active, bool driver, GameObject owner)
    {
        base.SitDownOrQuitInCar(active, driver, owner);

        if (driver)
        {
            s_BikeController.enabled = active;
            s_BikerMecanim.enabled = active;
            s_BikeSound.enabled = active;
            currentSkinsPlayer = GameManager.Instance.currentPlayerskin;

            Biker.SetActive(active);
            SetWheelsTorque();
        }
        

        // Runs for drivers and passengers alike; when no player is in the bike, the controller is
        // also turned off.
        if (b_PlayerInCar)
        {
            s_BikerMecanim.gameObject.SetActive(true);
        }
        else{
            s_BikeController.enabled = false;
            s_BikerMecanim.gameObject.SetActive(false);
        }

        // currentSkinsPlayer indexes the material array directly.
        m_PlayerBikeMeshRender.material = GameManager.Instance.m_PlayerMaterial[currentSkinsPlayer];
    }

    public void Explode()
    {
        //Znicit auto
        Destroy(gameObject);
    }

    #region PHOTON FUNCTIONS
    // Use this for serializing our variables
    public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    { 
        // Base class data is sent first and the skin index after it, and reading follows the same
        // order.
        base.OnPhotonSerializeView(stream, info);

        if (stream.isWriting)
        {
            stream.SendNext(currentSkinsPlayer);
        }
        else
        {
            // Remote copies set rider visibility and, when occupied, the material from the
            // received skin.
            currentSkinsPlayer = (int)stream.ReceiveNext();

            if (b_PlayerInCar)
            {
                s_BikerMecanim.gameObject.SetActive(true);
                Biker.gameObject.SetActive(true);
                m_PlayerBikeMeshRender.material = GameManager.Instance.m_PlayerMaterial[currentSkinsPlayer];
            }
            else
            {
                s_BikerMecanim.gameObject.SetActive(false);
                Biker.gameObject.SetActive(false);
            }
        }
    }
    #endregion
}
