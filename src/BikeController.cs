/*
 * Drives a Unity rigidbody bike from a shared control hub. Start caches the rigidbody, the
 * controls and the normal spring strengths. Each FixedUpdate runs only for the local owner or
 * offline: it derives engine RPM and gear, syncs the wheel visuals, then applies throttle, front
 * and rear braking, steering and rider mass shift by moving the CoM transform and copying it into
 * the rigidbody's centerOfMass. Hard throttle and braking change suspension spring strength, and
 * later steps move it back toward normal by 500 per step. Sideways friction stiffness drops
 * gradually while the rear brake is held and recovers after it is released.
 */
using UnityEngine;

public class BikeController : Photon.MonoBehaviour
{
    //front and rear wheel
    public WheelCollider coll_frontWheel;
    public WheelCollider coll_rearWheel;

    public GameObject meshFrontWheel;
    public GameObject meshRearWheel;

    //stiff power gain on wheels
    float stiffPowerGain;

    /// <summary>
    /// Forward/back offset of the center of mass from the rider's vertical mass shift, which is the
    /// input divided by 12.5; it is reset to 0 whenever that input is 0.
    /// </summary>
    float tmpMassShift;

    //if crashed set it to true;
    public bool crashed;
    /// <summary>
    /// Roll range crashAngle01 to crashAngle02 and pitch range crashAngle03 to crashAngle04, in
    /// local Euler degrees (0 to 360); while the bike is inside either range, FixedUpdate moves its
    /// center of mass to CoMWhenCrahsed.
    /// </summary>
    public float crashAngle01;
    public float crashAngle02;
    public float crashAngle03;
    public float crashAngle04;
    //center of mass of the bike
    public Transform CoM;
    /// <summary>
    /// Local height of the center of mass used whenever no throttle or braking adjustment applies.
    /// </summary>
    public float normalCoM;
    public float CoMWhenCrahsed;

    //stuff
    public Transform rearPendulumn;

    //this is what user sees - funny animations active
    public Transform steeringWheel;
    public Transform suspensionFront_downyt;

    private float normalFrontSuspSpring;
    private float normalRearSuspSpring;
    /// <summary>
    /// Maps speed in km/h to the largest front steer angle in degrees; the default keys go from 20
    /// at standstill down to 1 at 100 km/h.
    /// </summary>
    public AnimationCurve wheelbarRestrictCurve = new AnimationCurve(new Keyframe(0, 20), new Keyframe(100, 1));
    float baseDistance;

    //max possible wheel angle based on bike speed
    private float tempMaxWheelAngle;

    //need to lower wheel angle because of low speed
    private float wheelPossibleAngle;

    private Vector3 wheelCCenter;

    private RaycastHit hit;

    public bool ESP = true;

    public float bikeSpeed;
    public bool isReverseOn;
    public float frontBrakePower;

    public float EngineTorque;
    public float airRes;

    public float MaxEngineRPM;
    public float EngineRedline;
    public float MinEngineRPM;
    public float EngineRPM;

    public float[] GearRatio;
    public int CurrentGear;
    
    private GameObject ctrlHub;
    [HideInInspector]
    public controlHub outsideControls;

    [HideInInspector]
    public Rigidbody m_Ridigbody;
    /// <summary>
    /// Lean value taken from roll and capped at 0.5; it keeps its last value across steps and is
    /// only updated while roll is under 70 or over 290 degrees.
    /// </summary>
    float angleLeanCompensate;
    float rearBrakeAddon;
    /// <summary>
    /// Front spring strength to apply once braking ends; it is recomputed only while braking with
    /// ESP off.
    /// </summary>
    float springWeakness;
    /// <summary>
    /// Set by the front wheel's ground ray in ApplyLocalPositionToVisuals; front braking is skipped
    /// while this is true.
    /// </summary>
    bool isFrontWheelInAir = true;

    /// <summary>
    /// Set on every braking step so that FrontSuspensionRestoration applies springWeakness once, on
    /// the first step without braking.
    /// </summary>
    bool forgeBlocked = true;
    float AppropriateGear;

    // Use this for initialization
    public void Start()
    {
        m_Ridigbody = GetComponent<Rigidbody>();
        outsideControls = PlayerCanvas.Instance.m_ControlHub;
        // The inertia tensor is read before the center of mass is moved and written back
        // afterwards, so it keeps its value from before the move.
        Vector3 tmpInertia = m_Ridigbody.inertiaTensor;
        m_Ridigbody.centerOfMass = new Vector3(CoM.localPosition.x, CoM.localPosition.y, CoM.localPosition.z);
        m_Ridigbody.inertiaTensor = tmpInertia;
        m_Ridigbody.interpolation = RigidbodyInterpolation.Interpolate;

        // Inspector values are scaled here: an EngineTorque of 100 becomes 2000 of motor torque at
        // full throttle, and a frontBrakePower of 100 becomes 3000.
        EngineTorque = EngineTorque * 20;
        frontBrakePower = frontBrakePower * 30;

        ESP = true;
        //initial spring spring values
        normalRearSuspSpring = coll_rearWheel.suspensionSpring.spring;
        normalFrontSuspSpring = coll_frontWheel.suspensionSpring.spring;
        // The front spring keeps its normal value after a braking that computes no weakness (ESP on).
        springWeakness = normalFrontSuspSpring;

        //distance betwenn wheels
        baseDistance = (coll_frontWheel.transform.localPosition.z - coll_rearWheel.transform.localPosition.z);
    }

    void FixedUpdate()
    {
        // In a networked room only the owning client simulates; remote copies skip all the physics
        // below.
        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode && !photonView.isMine) {
            return;
        }

        // Engine RPM follows the rear wheel through the current gear ratio; past the redline it is
        // pinned to MaxEngineRPM, so ShiftGears treats it as over the limit and looks for another
        // gear.
        EngineRPM = (coll_rearWheel.rpm * GearRatio[CurrentGear]);
        if (EngineRPM > EngineRedline)
        {
            EngineRPM = MaxEngineRPM;
        }

        ShiftGears();

        ApplyLocalPositionToVisuals(coll_frontWheel);
        ApplyLocalPositionToVisuals(coll_rearWheel);

        if (!crashed)
        {
            // Drag grows linearly with speed: at 21 m/s with airRes 1 it is 0.1.
            m_Ridigbody.drag = 0 + ((m_Ridigbody.velocity.magnitude / 210) * airRes);
            m_Ridigbody.angularDrag = 7 + m_Ridigbody.velocity.magnitude / 20;

        }

        // Speed in km/h rounded to one decimal, so 10 m/s gives 36.0; it is a magnitude, so it is
        // also positive while reversing.
        bikeSpeed = Mathf.Round(m_Ridigbody.velocity.magnitude * 3.6f * 10) * 0.1f;

        if (!crashed && outsideControls.Vertical > 0 && !isReverseOn)
        {
            coll_frontWheel.brakeTorque = 0;
            coll_rearWheel.motorTorque = EngineTorque * outsideControls.Vertical;
            CoM.localPosition = new Vector3(CoM.localPosition.x, CoM.localPosition.y, tmpMassShift);
            CoM.localPosition = new Vector3(CoM.localPosition.x, normalCoM, CoM.localPosition.z);
            m_Ridigbody.centerOfMass = new Vector3(CoM.localPosition.x, CoM.localPosition.y, CoM.localPosition.z);
        }

        if (!crashed && outsideControls.Vertical > 0 && isReverseOn)
        {
            // Reverse torque is negative and a tenth of forward torque, and bikeSpeed*50 works
            // against it: with EngineTorque 2000 and full input it is -200 at rest and reaches
            // zero at 4 km/h.
            coll_rearWheel.motorTorque = EngineTorque * -outsideControls.Vertical/10 + (bikeSpeed * 50);
            CoM.localPosition = new Vector3(CoM.localPosition.x, normalCoM, tmpMassShift);
            m_Ridigbody.centerOfMass = new Vector3(CoM.localPosition.x, CoM.localPosition.y, CoM.localPosition.z);
        }

        // Above 0.9 input this block runs after the throttle block above and replaces its torque
        // with 1.2 times EngineTorque, whatever the exact input.
        if (!crashed && outsideControls.Vertical > 0.9f && !isReverseOn)
        {
            coll_frontWheel.brakeTorque = 0;
            coll_rearWheel.motorTorque = EngineTorque * 1.2f;

            m_Ridigbody.angularDrag = 20;

            if (!ESP)
            {

                // With ESP off the CoM moves back by 2 minus baseDistance/1.4, plus the rider
                // shift; a baseDistance of 1.4 gives z = -1 + tmpMassShift.
                CoM.localPosition = new Vector3(CoM.localPosition.x, CoM.localPosition.y, -(2-(baseDistance/1.4f)) + tmpMassShift);

                // tmpx lowers the CoM as speed rises: 60 km/h gives 0.2.
                float tmpx = bikeSpeed/3/100;

                // Roll under 70 degrees counts as angle/30, and roll over 290 counts as (360 -
                // angle)/30, capped at 0.5; so 15 or 345 degrees already reach the cap.
                if (transform.localEulerAngles.z < 70f)
                {
                    angleLeanCompensate = (transform.localEulerAngles.z) / 30;
                    if (angleLeanCompensate > 0.5f)
                    {
                        angleLeanCompensate = 0.5f;
                    }
                }

                if (transform.localEulerAngles.z > 290f)
                {
                    angleLeanCompensate = (360 - transform.localEulerAngles.z) / 30;
                    if (angleLeanCompensate > 0.5f)
                    {
                        angleLeanCompensate = 0.5f;
                    }
                }

                // When speed and lean together exceed 0.5, only tmpx is set to 0.5.
                if (tmpx + angleLeanCompensate > 0.5f)
                {
                    tmpx = 0.5f;
                }

                // y is recomputed from baseDistance on each step before the 0.002 is added, so the
                // result is -(1 - baseDistance/2.8) - tmpx + 0.002.
                CoM.localPosition = new Vector3(CoM.localPosition.x, -(1-(baseDistance/2.8f))-tmpx, CoM.localPosition.z);
                CoM.localPosition = new Vector3(CoM.localPosition.x, CoM.localPosition.y+0.002f, CoM.localPosition.z);              //smaller appliction multiple time in every turn
            }
            m_Ridigbody.centerOfMass = new Vector3(CoM.localPosition.x, CoM.localPosition.y, CoM.localPosition.z);

            // Pitch above 200 degrees is the nose-up range once Unity wraps negative angles; each
            // degree stiffens the rear spring by 500, up to the 20000 cap reached at x = 320.
            if (transform.localEulerAngles.x > 200f)
            {
                //allow front wheel to touch ground faster
                JointSpring sprr = coll_rearWheel.suspensionSpring;
                sprr.spring = normalRearSuspSpring + (360 - transform.localEulerAngles.x) * (500);
                if (sprr.spring >= normalRearSuspSpring + 20000)
                {
                    sprr.spring = normalRearSuspSpring + 20000;
                }
                coll_rearWheel.suspensionSpring = sprr;
            }

        }
        else
        {
            // Without hard throttle the rear spring returns toward normal by 500 per step.
            RearSuspensionRestoration();
        }


        // Braking while the front wheel is in the air is left to the no-torque block further down,
        // which resets the CoM and all torques.
        if (!crashed && outsideControls.Vertical < 0 && !isFrontWheelInAir)
        {
            // Brake input is negative, so it is negated: full brake gives frontBrakePower.
            coll_frontWheel.brakeTorque = frontBrakePower * -outsideControls.Vertical;
            coll_rearWheel.motorTorque = 0;

            if (!ESP)
            {
                if (bikeSpeed > 1)
                {
                    rearBrakeAddon = 0;
                    if (outsideControls.rearBrakeOn)
                    {

                        rearBrakeAddon = 0.0025f;
                    }

                    // Above 1 km/h each braking step raises the CoM by frontBrakePower/200000 plus
                    // tmpMassShift/50 and moves it 0.05 forward; this adds up over the steps until
                    // the caps below; holding the rear brake takes 0.0025 off the rise.
                    CoM.localPosition = new Vector3(CoM.localPosition.x, CoM.localPosition.y + (frontBrakePower / 200000) + tmpMassShift/50 - rearBrakeAddon, CoM.localPosition.z + 0.05f);
                }
                else if (bikeSpeed <= 1 && !crashed && transform.localEulerAngles.z < 45)
                {
                    // Near standstill, with small roll and pitch within 5 degrees of level, the
                    // height returns to normalCoM.
                    if (transform.localEulerAngles.x < 5 || transform.localEulerAngles.x > 355)
                    {

                        CoM.localPosition = new Vector3(CoM.localPosition.x, normalCoM, CoM.localPosition.z);
                    }
                }
                else if (bikeSpeed <= 1 && !crashed && transform.localEulerAngles.z > 315)
                {
                    if (transform.localEulerAngles.x < 5 || transform.localEulerAngles.x > 355)
                    {
                        CoM.localPosition = new Vector3(CoM.localPosition.x, normalCoM, CoM.localPosition.z);
                    }
                }

                // Keeps the CoM height at or below -0.1.
                if (CoM.localPosition.y >= -0.1f)
                {
                    CoM.localPosition = new Vector3(CoM.localPosition.x, -0.1f, CoM.localPosition.z);
                }

                // Forward travel is capped by mass: a 220 kg bike allows z up to 0.4.
                if (CoM.localPosition.z >= 0.2f + m_Ridigbody.mass/1100)
                {
                    CoM.localPosition = new Vector3(CoM.localPosition.x, CoM.localPosition.y, 0.2f + m_Ridigbody.mass/1100);
                }

                float tmpba = CoM.localPosition.z;
                if (tmpba >= 0.5f)
                {
                    tmpba = 0.5f;
                }

                // Weakness is normal minus 1.5 times normal times z, with z capped at 0.5: z of
                // 0.4 leaves 40% of the normal spring, 0.5 leaves 25%, and a negative z gives a
                // stronger spring.
                springWeakness = normalFrontSuspSpring - ((normalFrontSuspSpring * 1.5f) * tmpba);
            }

            m_Ridigbody.centerOfMass = new Vector3(CoM.localPosition.x, CoM.localPosition.y, CoM.localPosition.z);
            forgeBlocked = true;
        }
        else
        {
            FrontSuspensionRestoration(springWeakness);
        }


        if (!crashed && outsideControls.rearBrakeOn == true)
        {
            // The rear brake gets half the front brake power.
            coll_rearWheel.brakeTorque = frontBrakePower / 2;

            // While pitched between 180 and 350 degrees, the CoM z returns to the rider shift.
            if (transform.localEulerAngles.x > 180 && transform.localEulerAngles.x < 350)
            {
                CoM.localPosition = new Vector3(CoM.localPosition.x, CoM.localPosition.y, tmpMassShift);
            }

            WheelFrictionCurve fwFriction = coll_frontWheel.sidewaysFriction;
            // Front stiffness is 1 minus half the gain, raised by three times the rider shift.
            fwFriction.stiffness = 1 - (((stiffPowerGain / 2) - tmpMassShift * 3));
            coll_frontWheel.sidewaysFriction = fwFriction;
            // Gain rises by 0.025 per step, less a speed term, and is capped at 0.9 - speed/300:
            // at 60 km/h the cap is 0.7, which leaves rear stiffness at 0.3.
            stiffPowerGain = stiffPowerGain += 0.025f - (bikeSpeed / (10000));
            if (stiffPowerGain > 0.9f - (bikeSpeed /300))
            {
                stiffPowerGain = 0.9f - (bikeSpeed /300);
            }

            WheelFrictionCurve rwFriction = coll_rearWheel.sidewaysFriction;
            rwFriction.stiffness = 1 - stiffPowerGain;
            coll_rearWheel.sidewaysFriction = rwFriction;
        }
        else
        {
            coll_rearWheel.brakeTorque = 0;
            // Gain falls by 0.05 per step down to 0, so both wheels return to stiffness 1.
            stiffPowerGain = stiffPowerGain -= 0.05f;
            if (stiffPowerGain < 0)
            {
                stiffPowerGain = 0;
            }

            WheelFrictionCurve rwFriction = coll_rearWheel.sidewaysFriction;
            rwFriction.stiffness = 1 - stiffPowerGain;
            coll_rearWheel.sidewaysFriction = rwFriction;
            WheelFrictionCurve fwFriction = coll_frontWheel.sidewaysFriction;
            fwFriction.stiffness = 1 - stiffPowerGain;
            coll_frontWheel.sidewaysFriction = fwFriction;
        }

        // The toggle fires only at a displayed speed of 0.0, and the flag is cleared so that one
        // press toggles once.
        if (!crashed && outsideControls.reverse && bikeSpeed <= 0)
        {
            //if pressed and relesed once -> activate
            outsideControls.reverse = false;
            if (!isReverseOn)
            {
                isReverseOn = true;
            }
            else
            {
                isReverseOn = false;
            }
        }


        //restrictions for wheel angle based on speed
        tempMaxWheelAngle = wheelbarRestrictCurve.Evaluate(bikeSpeed);


        if (!crashed && outsideControls.Horizontal != 0)
        {
            // Input in the range -1 to 1 scales the speed-limited angle; when crashed or with no
            // input the wheel is centered.
            coll_frontWheel.steerAngle = tempMaxWheelAngle * outsideControls.Horizontal;
        }
        else
        {
            coll_frontWheel.steerAngle = 0;
        }


        if (outsideControls.VerticalMassShift > 0)
        {
            // A vertical shift of 1 moves the CoM 0.08 along z; a horizontal shift of 1 below
            // moves it 0.025 along x.
            tmpMassShift = outsideControls.VerticalMassShift / 12.5f;
            CoM.localPosition = new Vector3(CoM.localPosition.x, CoM.localPosition.y, tmpMassShift);
            m_Ridigbody.centerOfMass = new Vector3(CoM.localPosition.x, CoM.localPosition.y, CoM.localPosition.z);
        }
        if (outsideControls.VerticalMassShift < 0)
        {
            tmpMassShift = outsideControls.VerticalMassShift / 12.5f;
            CoM.localPosition = new Vector3(CoM.localPosition.x, CoM.localPosition.y, tmpMassShift);
            m_Ridigbody.centerOfMass = new Vector3(CoM.localPosition.x, CoM.localPosition.y, CoM.localPosition.z);
        }

        if (outsideControls.HorizontalMassShift < 0)
        {
            CoM.localPosition = new Vector3((outsideControls.HorizontalMassShift / 40), CoM.localPosition.y, CoM.localPosition.z);
            m_Ridigbody.centerOfMass = new Vector3(CoM.localPosition.x, CoM.localPosition.y, CoM.localPosition.z);
        }
        if (outsideControls.HorizontalMassShift > 0)
        {
            CoM.localPosition = new Vector3((outsideControls.HorizontalMassShift / 40), CoM.localPosition.y, CoM.localPosition.z);
            m_Ridigbody.centerOfMass = new Vector3(CoM.localPosition.x, CoM.localPosition.y, CoM.localPosition.z);
        }

        //if no torque - set to default pos
        if (!crashed && outsideControls.Vertical == 0 && !outsideControls.rearBrakeOn || outsideControls.Vertical < 0 && isFrontWheelInAir)
        {
            
                // Reached either when not crashed with no throttle and no rear brake, or when
                // braking with the front wheel in the air, because && binds before ||; the CoM
                // returns to normal height and all wheel torques are cleared.
                CoM.localPosition = new Vector3(CoM.localPosition.x, normalCoM, tmpMassShift);
                m_Ridigbody.centerOfMass = new Vector3(CoM.localPosition.x, CoM.localPosition.y, CoM.localPosition.z);

            coll_frontWheel.motorTorque = 0;
            coll_frontWheel.brakeTorque = 0;
            coll_rearWheel.motorTorque = 0;
            coll_rearWheel.brakeTorque = 0;
        }

        //reset mass shift
        if (outsideControls.VerticalMassShift == 0)
        {
            // z returns to 0 here even if an earlier block set it during this step.
            CoM.localPosition = new Vector3(CoM.localPosition.x, CoM.localPosition.y, 0);
            tmpMassShift = 0;
        }

        if (outsideControls.HorizontalMassShift == 0)
        {
            CoM.localPosition = new Vector3(0, CoM.localPosition.y, CoM.localPosition.z);
        }

        if (outsideControls.restartBike && crashed)
        {
            // A full restart first moves the bike to a fixed world position and rotation; both
            // paths then lift it by 0.1, keep only its yaw and stop all motion.
            if (outsideControls.fullRestartBike)
            {
                transform.position = new Vector3(0, 1f, -11);
                transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            crashed = false;

            transform.position += new Vector3(0, 0.1f, 0);
            transform.rotation = Quaternion.Euler(0, transform.localEulerAngles.y, 0);
            m_Ridigbody.velocity = Vector3.zero;
            m_Ridigbody.angularVelocity = Vector3.zero;
            CoM.localPosition = new Vector3(0, normalCoM, 0);
            coll_frontWheel.motorTorque = 0;
            coll_frontWheel.brakeTorque = 0;
            coll_rearWheel.motorTorque = 0;
            coll_rearWheel.brakeTorque = 0;

            m_Ridigbody.centerOfMass = new Vector3(CoM.localPosition.x, CoM.localPosition.y, CoM.localPosition.z);

        }

        if (transform.localEulerAngles.z >= crashAngle01 && transform.localEulerAngles.z <= crashAngle02 || transform.localEulerAngles.x >= crashAngle03 && transform.localEulerAngles.x <= crashAngle04)
        {
            // Inside the crash ranges, drag is lowered and the CoM is moved to CoMWhenCrahsed on
            // every step while the pose lasts.
            m_Ridigbody.drag = 0.1f;
            m_Ridigbody.angularDrag = 0.01f;
            CoM.localPosition = new Vector3(0, CoMWhenCrahsed, 0);
            m_Ridigbody.centerOfMass = new Vector3(CoM.localPosition.x, CoM.localPosition.y, CoM.localPosition.z);
        }

        if (crashed)
        {
            coll_rearWheel.motorTorque = 0;
        }
    }

    /// <summary>
    /// Called on each step after EngineRPM is set. At or above MaxEngineRPM it scans from index 0
    /// upward and takes the first gear whose wheel rpm times ratio is below the max; at or below
    /// MinEngineRPM it scans from the last index downward and takes the first one above the min; if
    /// no gear qualifies, CurrentGear stays. Example: wheel rpm 100, ratios {4,2,1}, max 300 gives
    /// 400 at index 0 and 200 at index 1, so gear 1 is chosen.
    /// </summary>
    private void ShiftGears()
    {
        if (EngineRPM >= MaxEngineRPM)
        {
            AppropriateGear = CurrentGear;
            
            for (int i = 0; i < GearRatio.Length; i++)
            {
                if (coll_rearWheel.rpm * GearRatio[i] < MaxEngineRPM)
                {
                    AppropriateGear = i;
                    break;
                }
            }

            CurrentGear = (int)AppropriateGear;
        }

        if (EngineRPM <= MinEngineRPM)
        {
            AppropriateGear = CurrentGear;

            for (int j = GearRatio.Length-1; j >= 0; j--)
            {
                if (coll_rearWheel.rpm * GearRatio[j] > MinEngineRPM)
                {
                    AppropriateGear = j;
                    break;
                }
            }

            CurrentGear = (int)AppropriateGear;
        }
    }

    /// <summary>
    /// Places the collider's first child as the visible wheel: a ray from the wheel center, as long
    /// as suspension travel plus radius, puts it one radius above the hit, or at full suspension
    /// drop if nothing is hit. Only a collider named coll_front_wheel updates isFrontWheelInAir,
    /// and a collider with no child is skipped.
    /// </summary>
    void ApplyLocalPositionToVisuals(WheelCollider collider)
    {

        if (collider.transform.childCount == 0)
        {
            return;

        }
        Transform visualWheel = collider.transform.GetChild(0);
        wheelCCenter = collider.transform.TransformPoint(collider.center);

        if (Physics.Raycast(wheelCCenter, -collider.transform.up, out hit, collider.suspensionDistance + collider.radius))
        {
            visualWheel.transform.position = hit.point + (collider.transform.up * collider.radius);

            if (collider.name == "coll_front_wheel")
            {
                isFrontWheelInAir = false;
            }
        }
        else
        {
            visualWheel.transform.position = wheelCCenter - (collider.transform.up * collider.suspensionDistance);
            if (collider.name == "coll_front_wheel")
            {
                isFrontWheelInAir = true;
            }
        }

        Vector3 position;
        Quaternion rotation;
        collider.GetWorldPose(out position, out rotation);

        // The y angle shows steering as steerAngle minus the current z angle.
        visualWheel.localEulerAngles = new Vector3(visualWheel.localEulerAngles.x, collider.steerAngle - visualWheel.localEulerAngles.z, visualWheel.localEulerAngles.z);
        // Spin per step is rpm/60 turns per second times 360 times the step time: 60 rpm at 0.02 s
        // turns 7.2 degrees.
        visualWheel.Rotate(collider.rpm / 60 * 360 * Time.deltaTime, 0, 0);
    }

    /// <summary>
    /// Lowers the rear spring by 500 per call while it is above the normal value read in Start.
    /// </summary>
    void RearSuspensionRestoration()
    {
        //back to normal
        JointSpring sprr = coll_rearWheel.suspensionSpring;
        if (sprr.spring > normalRearSuspSpring)
        {
            sprr.spring = sprr.spring -= 500;
            coll_rearWheel.suspensionSpring = sprr;
        }

    }

    /// <summary>
    /// On the first call after braking (forgeBlocked) it sets the front spring to sprWeakness, then
    /// raises it by 500 per call while it is below normal; with ESP on, springWeakness keeps its
    /// Start value.
    /// </summary>
    void FrontSuspensionRestoration(float sprWeakness)
    {
        if (forgeBlocked)
        {
            JointSpring sprr = coll_frontWheel.suspensionSpring;
            sprr.spring = sprWeakness;
            coll_frontWheel.suspensionSpring = sprr;
            forgeBlocked = false;
        }
        //back to normal
        if (coll_frontWheel.suspensionSpring.spring < normalFrontSuspSpring)
        {
            JointSpring sprr = coll_frontWheel.suspensionSpring;
            sprr.spring = sprr.spring += 500;
            coll_frontWheel.suspensionSpring = sprr;
        }
    }
}
