/*
 * Each frame picks the animator matching whichever of the first three LOD levels has its first
 * renderer visible; later levels win when several are visible.
 */
using UnityEngine;

public class LodPlayer : MonoBehaviour {
	private LODGroup m_LodGroup;
	private Animator m_Animator;
	public GameObject[] m_PlayerAnimator;
	public LOD[] loads;
	// Use this for initialization
	void Start () {
		m_LodGroup = GetComponent<LODGroup>();
		// Needs at least three LODs and three m_PlayerAnimator entries.
		loads = m_LodGroup.GetLODs();
	}
	
	// Update is called once per frame
	void Update () {
		if (loads[0].renderers[0].isVisible)
		{
			Debug.Log("LOAdGroup)");
			m_Animator = m_PlayerAnimator[0].GetComponent<Animator>();
		}
		if (loads[1].renderers[0].isVisible)
		{
			Debug.Log("LOAdGroup1)");
			m_Animator = m_PlayerAnimator[1].GetComponent<Animator>();
		}
		if (loads[2].renderers[0].isVisible)
		{
			Debug.Log("LOAdGroup2)");
			m_Animator = m_PlayerAnimator[2].GetComponent<Animator>();
		}
	}
}
