using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Turns drag deltas over this UI area into the named virtual axes read through cross-platform
/// input.
/// </summary>
public class TouchPad : Photon.MonoBehaviour,IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    public float MaxY = 14f;
    [HideInInspector]
    public bool NowTouch;
    public string horizontalAxisName = "Mouse X";            // The name given to the horizontal axis for the cross platform input
    public string verticalAxisName = "Mouse Y";
    public float x;
    public float y;

    private bool drag;
    private int lastDragFrameNumber;
    /// <summary>
    /// Static, so every pad feeds the same two axes. Only a pad with create set registers them.
    /// </summary>
    public static CrossPlatformInputManager.VirtualAxis m_HorizontalVirtualAxis;                                      // Reference to the joystick in the cross platform input
    public static CrossPlatformInputManager.VirtualAxis m_VerticalVirtualAxis;
    public bool inCar;
    public bool create;
    // Use this for initialization
    void Start()
    {
        // Only one pad per axis name should set create. Pads without it rely on that pad having
        // registered first.
        if (create)
        {
            CreateVirtualAxes();
        }
    }
    public void CreateVirtualAxes()
    {
        
        // create new axes based on axes names
        m_HorizontalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(horizontalAxisName);
        CrossPlatformInputManager.RegisterVirtualAxis(m_HorizontalVirtualAxis);
        m_VerticalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(verticalAxisName);
        CrossPlatformInputManager.RegisterVirtualAxis(m_VerticalVirtualAxis);
    }


    public void OnDrag(PointerEventData eventData)
    {
        drag = true;
        var data = eventData.delta;
       
        x = data.x;
        y = data.y;
        // The frame stamp lets Update notice when drag events have stopped arriving.
        lastDragFrameNumber = Time.renderedFrameCount;
    }
    public void OnPointerUp(PointerEventData eventData)
    {

        drag = false;
        x = 0;
        y = 0;
        if (inCar)
        {
            PlayerMain.Instance.s_FreeLookCamCar.enabled = false;
            PlayerMain.Instance.s_AutoCamCar.enabled = true;
        }
      
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        drag = true; // not sure when onDrag will be called by the eventSystem hence calling this to force drag
        OnDrag(eventData);
        if (inCar)
        {
            PlayerMain.Instance.s_AutoCamCar.enabled = false;
            // Free-look starts from the auto camera's last heading so the view doesn't jump when
            // the finger goes down.
            PlayerMain.Instance.s_FreeLookCamCar.m_LookAngle = PlayerMain.Instance.s_AutoCamCar.m_LastFlatAngle;
            PlayerMain.Instance.s_FreeLookCamCar.enabled = true;
        }
    }
    void Update()
    {
        // Drag events fire only when the pointer moves. A finger held still for more than two
        // rendered frames has its old delta cleared, so the view stops turning.
        if (drag && lastDragFrameNumber < (Time.renderedFrameCount - 2))
        {
            x = 0;
            y = 0;
        }
        UpdateVirtualAxes(new Vector3(x, y, 0));
    }
    private void UpdateVirtualAxes(Vector3 value)
    {
        // Scales by 0.1, so a 20-pixel delta gives 2 on the axis. The static axes must already
        // exist here.
        value = value * 0.01f * 10;
        m_HorizontalVirtualAxis.Update(value.x);
        m_VerticalVirtualAxis.Update(value.y);
        
    }
    void OnDisable()
    {
    }

    // Axes this pad registered go with it, so its next copy (a reloaded scene) can register the same names.
    void OnDestroy()
    {
        if (create)
        {
            m_HorizontalVirtualAxis.Remove();
            m_VerticalVirtualAxis.Remove();
        }
    }
}
