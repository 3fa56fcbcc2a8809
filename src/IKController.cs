using UnityEngine;

public class IKController : MonoBehaviour
{

    public GameObject m_Pistol;
    public GameObject m_Pisto2;

    private Animator anim;

    public AvatarIKGoal goal;
    public HumanBodyBones goall;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The Animator calls this only when IK Pass is on for the layer. Weight 1 aims the look fully
    /// at m_Pisto2; the bone takes m_Pisto2's world rotation, given relative to the bone's parent.
    /// </summary>
    void OnAnimatorIK()
    {
        anim.SetLookAtWeight(1f);
        anim.SetLookAtPosition(m_Pisto2.transform.position);
        anim.SetBoneLocalRotation(goall, Quaternion.Inverse(anim.GetBoneTransform(goall).parent.rotation) * m_Pisto2.transform.rotation);
    }





}
