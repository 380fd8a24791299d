/*
 * Drives a rear-wheel car through four WheelColliders, using flags that UI calls set (accelerate,
 * brake, gear), and keeps the visuals, sound and level state in step. FixedUpdate applies the hand
 * brake, then motor torque, coasting brake and steering, and then derives currentSpeed in km/h
 * from the rear-left wheel. CarControl therefore limits speed with the previous step's value.
 * Update spins and seats the wheel meshes, picks back-light materials, sets engine pitch from
 * currentSpeed and runs the countdown. Hitting a Hurdle or Finish tagged object, or the timer
 * running out, hides the control panel and shows the game-over or level-complete panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarControlScript : MonoBehaviour
{

    public GameObject GameOverPanel;
    
    public GameObject carControlPanel;

    public GameObject levelCompletePanel;

    public GameObject steering;
    public WheelCollider wheelFL;
    public WheelCollider wheelFR;
    public WheelCollider wheelRL;
    public WheelCollider wheelRR;
    public Transform wheelFLTrans;
    public Transform wheelFRTrans;
    public Transform wheelRLTrans;
    public Transform wheelRRTrans;
    public bool braked;
    public float maxBrakeTorque;
    public float deaccelerationSpeed;
    /// <summary>
    /// Signed km/h of the rear-left wheel, recomputed each physics step; it is negative while the
    /// car rolls backwards.
    /// </summary>
    public float currentSpeed;
    /// <summary>
    /// Body speed (rigidbody velocity magnitude) at and above which the front wheels turn at most
    /// highSpeedStreerAngel degrees.
    /// </summary>
    public float lowestSteerSpeed = 50;
    public float lowSpeedSteerAngel = 10;
    public float highSpeedStreerAngel = 1;
    public float maxtorque = 5000;
    public float topSpeed = 150;
    public float maxReverseSpeed = 50;
    public GameObject[] BackLights;
    public Material[] LightMaterials;
    public bool accelerated;
    AudioSource audio;
    public int[] gearRatio;
    public bool gearforward;
    int gear;
    public float leveltime;
    public Text leveltimeText;
    bool levelfinished;
    bool levelfailed;
    void Start()
    {
        levelfinished=false;
        levelfailed=false;
        gearforward=true;
        audio = GetComponent<AudioSource>();
        accelerated = false;
        // Moves the rigidbody's centre of mass to local y -0.3 and keeps its x and z; a lower
        // centre of mass makes the body less prone to tipping.
        GetComponent<Rigidbody>().centerOfMass = new Vector3(GetComponent<Rigidbody>().centerOfMass.x, -0.3f, GetComponent<Rigidbody>().centerOfMass.z);
    }

    public void changeGear(bool forward)

    {
        gearforward=forward;
    }

    public void accelerate()
    {
        accelerated = true;
    }

    public void deaccelerate()
    {
        accelerated = false;
    }

    public void brake()
    {
        Debug.Log("true");
        braked = true;

    }

    public void debrake()
    {
        Debug.Log("false");
        braked = false;
    }

    void Update()

    {
        // Spins each mesh about its local x by the wheel's rpm converted to degrees for this
        // frame: 60 rpm is 360 degrees a second, so 7.2 degrees in a 0.02 s frame.
        wheelFLTrans.transform.Rotate(wheelFL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        wheelFRTrans.transform.Rotate(wheelFR.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        wheelRRTrans.transform.Rotate(wheelRR.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        wheelRLTrans.transform.Rotate(wheelRL.rpm / 60 * 360 * Time.deltaTime, 0, 0);

        
        BackLightControl();
        WheelPositioning();
        EngineSound();
        levelTimeManager();

    }
    void FixedUpdate()

    {
        
        // HandBrake must run before CarControl, because CarControl leaves brake torque alone while
        // braked, so the hand-brake torque set here stays in force.
        HandBrake();
        CarControl();
        
        // Circumference times rpm gives metres per minute, and times 60 over 1000 gives km/h.
        // Radius 0.35 at 500 rpm: 2.199 m * 500 * 60 / 1000 = 66.
        currentSpeed = Mathf.Round(wheelRL.radius * 2 * Mathf.PI * wheelRL.rpm * 60 / 1000);
        // After a hurdle hit or the finish, every physics step cuts drive torque and zeroes
        // velocity, so the car stays put.
        if(levelfailed || levelfinished)
        {   wheelRR.motorTorque=0;
            wheelRL.motorTorque=0;
            
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
        
    }
    /// <summary>
    /// Counts leveltime down each frame until the finish and shows it as minutes:seconds.
    /// </summary>
    void levelTimeManager()
    {
        if(!levelfinished){
        leveltime=leveltime-Time.deltaTime;

            // Pads the seconds with a leading 0 when they print as one digit; the cut-off is 9.5
            // because f0 rounds, so 9.6 prints as 10. At 125.3 s, floor(2.09) = 2 and 5.3 prints
            // as 5, giving 2:05.
            if(leveltime%60<9.5)
        {
        leveltimeText.text=Mathf.Floor(leveltime/60).ToString("f0")+":0"+(leveltime%60).ToString("f0");
        }
        else
        {
        leveltimeText.text=Mathf.Floor(leveltime/60).ToString("f0")+":"+(leveltime%60).ToString("f0");
        }
        // Under one second left counts as time up: the car is stopped, the controls are hidden,
        // the clock reads 00:00 and the game-over panel is shown.
        if(leveltime<1)
        {
         GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
         carControlPanel.SetActive(false);
            leveltimeText.text="00:00";
        GameOverPanel.SetActive(true);
        }
        }
    }
    public void CarControl()
    {
        // Rear-wheel drive torque applies only while accelerating, not braked and inside the
        // window from -maxReverseSpeed to topSpeed; the gear picks the sign.
        if (currentSpeed < topSpeed && currentSpeed > -maxReverseSpeed && !braked && accelerated)

        {
            if(gearforward){
            wheelRR.motorTorque = maxtorque * 1;
            wheelRL.motorTorque = maxtorque * 1;
            }else
            {
            wheelRR.motorTorque = maxtorque * (-1);
            wheelRL.motorTorque = maxtorque * (-1);
            }
        }
        else

        {
            wheelRR.motorTorque = 0;
            wheelRL.motorTorque = 0;
        }

        // Coasting applies deaccelerationSpeed as brake torque so the car slows on its own; while
        // braked neither branch runs, which leaves HandBrake's maxBrakeTorque in place.
        if (!accelerated && !braked)

        {
            wheelRR.brakeTorque = deaccelerationSpeed;
            wheelRL.brakeTorque = deaccelerationSpeed;
        }
        else if (!braked)

        {
            wheelRR.brakeTorque = 0;
            wheelRL.brakeTorque = 0;
        }

        
        float steerAngel;
        // Lerp clamps the ratio to 0..1, so the steering limit falls linearly from
        // lowSpeedSteerAngel at rest to highSpeedStreerAngel at lowestSteerSpeed and above. With
        // the defaults, 25 units a second gives a ratio of 0.5 and a 5.5 degree limit.
        float speedRatio = GetComponent<Rigidbody>().velocity.magnitude / lowestSteerSpeed;
        steerAngel = Mathf.Lerp(lowSpeedSteerAngel, highSpeedStreerAngel, speedRatio);
        // Scales the limit by the steering wheel's share of its maximum, with the sign flipped: a
        // wheel at half its maximum gives -2.75 degrees for a 5.5 degree limit.
        wheelFL.steerAngle = steerAngel * (-steering.GetComponent<SteeringScript>().steeringWheelsteerAngle / steering.GetComponent<SteeringScript>().steeringWheelMaximumsteerAngle);
        wheelFR.steerAngle = steerAngel * (-steering.GetComponent<SteeringScript>().steeringWheelsteerAngle / steering.GetComponent<SteeringScript>().steeringWheelMaximumsteerAngle);
        // Mesh yaw follows the collider's steer angle minus the mesh's current z angle; x is kept,
        // so the spin applied in Update survives.
        Vector3 rotationFL = wheelFLTrans.localEulerAngles;
        rotationFL.y = wheelFL.steerAngle - wheelFLTrans.localEulerAngles.z;
        wheelFLTrans.localEulerAngles = rotationFL;
        Vector3 rotationFR = wheelFRTrans.localEulerAngles;
        rotationFR.y = wheelFR.steerAngle - wheelFRTrans.localEulerAngles.z;
        wheelFRTrans.localEulerAngles = rotationFR;
    }
    /// <summary>
    /// Chooses the back-light material: index 1 when moving against the selected gear, 2 when
    /// rolling backwards in reverse and 0 otherwise. While braked it changes nothing and leaves
    /// HandBrake's choice. LightMaterials needs at least three entries.
    /// </summary>
    void BackLightControl()

    {
        if (currentSpeed > 0 && !gearforward && !braked)

        {
            for (int i = 0; i < BackLights.Length; i++)
            {
                BackLights[i].GetComponent<Renderer>().material = LightMaterials[1];
            }
        }
        else if (currentSpeed < 0 && gearforward && !braked)
        {
            for (int i = 0; i < BackLights.Length; i++)
            {
                BackLights[i].GetComponent<Renderer>().material = LightMaterials[1];
            }
        }
        else if (currentSpeed < 0 && !gearforward && !braked)
        {
            for (int i = 0; i < BackLights.Length; i++)
            {
                BackLights[i].GetComponent<Renderer>().material = LightMaterials[2];
            }
        }
        else if (!braked)
        {
            for (int i = 0; i < BackLights.Length; i++)
            {
                BackLights[i].GetComponent<Renderer>().material = LightMaterials[0];
            }
        }
    }

    void EngineSound()
    {


        // Expects gearRatio to be ascending and non-empty; a speed above every entry keeps the
        // last index, and the pitch then climbs past 2.
        int gearIndex = 0;
        for (int i = 0; i < gearRatio.Length; i++)
        {
            gearIndex = i;
            if (gearRatio[i] > Mathf.Abs(currentSpeed))
            {
                break;
            }
        }

        float bandLow = 0;
        float bandHigh = 0;
        if (gearIndex == 0)
        { bandLow = 0; bandHigh = gearRatio[gearIndex]; }
        else
        {
            bandLow = (gearRatio[gearIndex - 1]);
            bandHigh = gearRatio[gearIndex];
        }

        // gearIndex is the first index above the speed, forward or reverse, or the last; pitch is 1 plus the fraction
        // through the band from the ratio before it (or 0) to it: 20, 40, 60 at 30 km/h give 1.5.
        float enginepitch = ((Mathf.Abs(currentSpeed) - bandLow) / (bandHigh - bandLow)) + 1;
        audio.pitch=enginepitch;
    }



    /// <summary>
    /// Holds the rear wheels with maxBrakeTorque while braked. It lights them with material 1 while
    /// the car still moves and with 0 once the speed is under 1 km/h either way. Releasing does
    /// nothing here; CarControl replaces the torque in the same step.
    /// </summary>
    void HandBrake()

    {
        if (braked)

        {
            wheelRR.brakeTorque = maxBrakeTorque;
            wheelRL.brakeTorque = maxBrakeTorque;
            if (currentSpeed < 1 && currentSpeed > -1)
            {
                for (int i = 0; i < BackLights.Length; i++)
                {
                    BackLights[i].GetComponent<Renderer>().material = LightMaterials[0];
                }

            }
            else
            {
                for (int i = 0; i < BackLights.Length; i++)
                {
                    BackLights[i].GetComponent<Renderer>().material = LightMaterials[1];
                }
            }
        }

    }

    /// <summary>
    /// A Hurdle hit sets levelfailed, so FixedUpdate freezes the car. A Finish hit sets
    /// levelfinished, which also stops the countdown; the same branch hides the first two child
    /// objects and zeroes velocity.
    /// </summary>
    void OnCollisionEnter(Collision coll)

    {
        
        
        if (coll.gameObject.tag == "Hurdle")
        {
            levelfailed=true;
            GameOverPanel.SetActive(true);
            carControlPanel.SetActive(false);

        }
        if (coll.gameObject.tag == "Finish")
        {
            
            carControlPanel.SetActive(false);
            levelCompletePanel.SetActive(true);
            levelfinished=true;
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
            GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
            
        }
    }
    /// <summary>
    /// Seats each wheel mesh on the ground. A ray runs from the collider down its own up axis, as
    /// long as radius plus suspension travel, and puts the mesh centre one radius above the hit
    /// point. With no hit, the mesh hangs at full suspension extension below the collider.
    /// </summary>
    void WheelPositioning()
    {

        RaycastHit hit;
        Vector3 position;
        if (Physics.Raycast(wheelFL.transform.position, -wheelFL.transform.up, out hit, wheelFL.radius + wheelFL.suspensionDistance))
        {
              position = hit.point + (wheelFL.transform.up * wheelFL.radius);
            
        }
        else
        {
            position = wheelFL.transform.position - (wheelFL.transform.up * wheelFL.suspensionDistance);
        }

        wheelFLTrans.position=position;
        if(Physics.Raycast(wheelRL.transform.position, -wheelRL.transform.up, out hit, wheelRL.radius + wheelRL.suspensionDistance))
        {
             position = hit.point + (wheelRL.transform.up * wheelRL.radius);
        }
        else
        {
            position = wheelRL.transform.position - (wheelRL.transform.up * wheelRL.suspensionDistance);
            
        }
        wheelRLTrans.position=position;

        if (Physics.Raycast(wheelRR.transform.position, -wheelRR.transform.up, out hit, wheelRR.radius + wheelRR.suspensionDistance))
        {
             position = hit.point + ((wheelRR.transform.up) * wheelRR.radius);
            
        }
        else
        {
             position = wheelRR.transform.position - (wheelRR.transform.up * wheelRR.suspensionDistance);
        }
         wheelRRTrans.position=position;

        if (Physics.Raycast(wheelFR.transform.position, -wheelFR.transform.up, out hit, wheelFR.radius + wheelFR.suspensionDistance))
        {
             position = hit.point + (wheelFR.transform.up * wheelFR.radius);
        }
            else
        {
             position = wheelFR.transform.position - (wheelFR.transform.up * wheelFR.suspensionDistance);
            
        }
        wheelFRTrans.position=position;

    }

}
