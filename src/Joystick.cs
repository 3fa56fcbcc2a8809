/*
 * On-screen touch joystick that turns pointer drags into a direction and feeds it every frame into
 * two static cross-platform virtual axes. OnPointerDown shows the knob, and in auto mode also
 * moves the base to the touch. OnDrag clamps the knob to radius around startpos through Pos.
 * OnPointerUp or OnEnable schedule the knob's return and zero the direction. Update then hides or
 * recentres the knob and pushes joydelta's x and z as the horizontal and vertical values.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.RectTransform))]
public class Joystick : Photon.MonoBehaviour, UnityEngine.EventSystems.IDragHandler, UnityEngine.EventSystems.IPointerUpHandler, UnityEngine.EventSystems.IPointerDownHandler
{
    public bool auto;
    [HideInInspector] public Vector3 joydelta;
    [HideInInspector] public Vector3 LastDelta;

    public Vector2 currpos;
    [HideInInspector] public float dist;

    bool touch;

    Vector3 startpos;
    bool returnJoystick;

    public float radius;
    public GameObject JoyModel;
    public GameObject JoySphere;

    public bool create;
    public string horizontalAxisName = "Horizontal"; // The name given to the horizintal axis for the cross platform input
    public string verticalAxisName = "Vertical";     // The name given to the vertical axis for the cross platform input

    /// <summary>
    /// Static, so every Joystick shares one pair of axes; only an instance with create set
    /// registers them in Start and removes them in OnDestroy.
    /// </summary>
    public static UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.VirtualAxis m_HorizontalVirtualAxis; // Reference to the joystick in the cross platform input
    public static UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.VirtualAxis m_VerticalVirtualAxis;	// Reference to the joystick in the cross platform input
    RectTransform joystick;


    void Start()
    {
        startpos = transform.position;
        if (create)
        {
            CreateVirtualAxes();
        }
        joystick = GetComponent<RectTransform>();
    }


    void Update()
    {
        // dist is the knob's offset from startpos in hundreds of units, so 100 units gives 1. It
        // stays 0 while currpos is zero, such as between touch and first drag.
        if (touch)
            if (currpos.x > 0f || currpos.y > 0f)
                dist = Vector3.Distance(startpos, currpos) / 100f;
            else
                dist = 0.0f;
        else dist = 0f;

        // On release, auto mode hides the knob and base; otherwise the knob snaps back to
        // startpos.
        if (returnJoystick)
        {
            if (auto)
            {
                JoyModel.SetActive(false);
                JoySphere.SetActive(false);
            }
            else
            { 
            JoyModel.transform.position = startpos;
            }
            returnJoystick = false;
        }
        UpdateVirtualAxes(new Vector3(joydelta.x, joydelta.z, 0f));
    }

    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (auto)
        {          
            JoyModel.SetActive(true);
            JoySphere.SetActive(true);
            startpos = eventData.position;
            JoySphere.transform.position = startpos;
        }
        else
        {          
            JoyModel.SetActive(true);
        }
        JoyModel.transform.position = eventData.position;
        currpos = Vector3.zero;
        returnJoystick = false;
        touch = true;
    }

    public void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        JoyModel.transform.position = Pos(eventData.position);
    }

    public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
        returnJoystick = true;
        joydelta = Vector3.zero;
        currpos = Vector2.zero;
        touch = false;
    }

    void OnEnable()
    {
        returnJoystick = true;
        joydelta = Vector3.zero;
        currpos = Vector2.zero;
        touch = false;
    }

    Vector2 Pos(Vector2 postouch)
    {
        // Clamps the touch to a circle of radius around startpos and stores the unit direction in
        // the x-z plane. Example: with radius 50, startpos (100, 100) and touch (200, 100), the
        // knob goes to (150, 100) and joydelta becomes (1, 0, 0).
        currpos = Vector2.ClampMagnitude(postouch - (Vector2)startpos, radius) + (Vector2)startpos;
        joydelta = new Vector3(currpos.x - startpos.x, 0, currpos.y - startpos.y).normalized;
        LastDelta = joydelta;
        return currpos;
    }

    /// <summary>
    /// Hides the knob and clears direction, distance, touch state and startpos.
    /// </summary>
    public void Reset()
    {
        JoyModel.SetActive(false);
        joydelta = Vector3.zero;
        LastDelta = Vector3.zero;
        dist = 0f;
        touch = false;
        startpos = Vector3.zero;
    }

    public void UpdateVirtualAxes(Vector3 value)
    {
        // Normalising again keeps each axis within -1 to 1. A zero vector stays zero, so a release
        // sends 0 on both axes.
        value = value.normalized;
        m_HorizontalVirtualAxis.Update(value.x);
        m_VerticalVirtualAxis.Update(value.y);
    }


    void OnDisable()
    {
    }

    // Axes this joystick registered go with it, so its next copy (a reloaded scene) can register the same names.
    void OnDestroy()
    {
        if (create)
        {
            m_HorizontalVirtualAxis.Remove();
            m_VerticalVirtualAxis.Remove();
        }
    }

    public void CreateVirtualAxes()
    {
        m_HorizontalVirtualAxis = new UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.VirtualAxis(horizontalAxisName);
        UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.RegisterVirtualAxis(m_HorizontalVirtualAxis);
        m_VerticalVirtualAxis = new UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.VirtualAxis(verticalAxisName);
        UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.RegisterVirtualAxis(m_VerticalVirtualAxis);
    }
}
