/*
 * Drives a 2D car whose body carries two WheelJoint2D motors. Start applies sprites, the collider
 * outline, joint settings and upgrade values from Player.Instance.carSettings, then creates a
 * GroundMotor. Each Update reads the motor's revolutions and gear and picks a direction from
 * keyboard input or controllsState. Accelerate runs a small state machine that either lets the
 * engine raise motorSpeed and motorHP or brakes. Those two shared values become joint speed and
 * torque, split by drivenWheal. Wheel contact flags arrive through OnWhealCollide.
 */
using UnityEngine;
using System.Globalization;

public class CarBehavior : MonoBehaviour {

    public float redlineOPHM;
    public float maximumHP;
    public float maximumHP_OPHM;
    
    public int CurGear;

    public float motorSpeed;
    
    public float motorHP;
    public float motorOPHM;

    public float carSpeed;
    public float soundOffset;
    public MoveState state;


    public SuspensionType drivenWheal;
    
    public GameControllsState controllsState = GameControllsState._kNone;

    /// <summary>
    /// prev_x holds last frame's x so that Update can derive horizontalSpeed. A positive
    /// horizontalSpeed means the car moved toward negative x.
    /// </summary>
    float prev_x;
    public float horizontalSpeed;
    private WheelJoint2D rearWheal;
    private WheelJoint2D frontWheal;
    private bool whealInAirFront;
    private bool whealInAirRear;

    public CarMotor engine;

       
    private void LoadGraphics() {
        
        CarSettings _settings = Player.Instance.carSettings;

        string prefixPath = "Sprites/";
        // Children 0 and 1 get the brake-disc sprite and children 2 and 3 get the tyre sprite, so
        // the order of the car's children matters.
        gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load(prefixPath + _settings.graphics.body, typeof(Sprite)) as Sprite;
        this.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Resources.Load(prefixPath + _settings.graphics.disks, typeof(Sprite)) as Sprite;
        this.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = Resources.Load(prefixPath + _settings.graphics.disks, typeof(Sprite)) as Sprite;
        this.gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = Resources.Load(prefixPath + _settings.graphics.tire, typeof(Sprite)) as Sprite;
        this.gameObject.transform.GetChild(3).GetComponent<SpriteRenderer>().sprite = Resources.Load(prefixPath + _settings.graphics.tire, typeof(Sprite)) as Sprite;


        PolygonCollider2D collider1 = gameObject.GetComponent<PolygonCollider2D>();
        // Replaces any paths the collider already had with the single outline path from the
        // settings.
        collider1.pathCount = 1;
        collider1.SetPath(0, _settings.colliderPath.ToArray());
        gameObject.GetComponent<Rigidbody2D>().centerOfMass = _settings.centerOfMass;
        
    }

    

	// Use this for initialization
	void Start () {

	    // Falls back to baracuda.xml when no car is set, before LoadGraphics reads the settings.
	    if (Player.Instance.Car == null) {
            Player.Instance.Car = "baracuda.xml";
        }

        LoadGraphics();

        // Component order decides the roles: the first WheelJoint2D on the object is taken as the
        // rear wheel and the second as the front wheel.
        rearWheal = gameObject.GetComponents<WheelJoint2D>()[0];
        frontWheal = gameObject.GetComponents<WheelJoint2D>()[1];
        
        CarSettings _settings = Player.Instance.carSettings;
        // The motor reads the wheel length from the tyres, so they take the car's radius first.
        rearWheal.connectedBody.GetComponent<CircleCollider2D>().radius = _settings.suspensionSettings.whealRadius;
        frontWheal.connectedBody.GetComponent<CircleCollider2D>().radius = _settings.suspensionSettings.whealRadius;

        // Both tyres now have the same radius, so whichever CircleCollider2D the GroundMotor
        // constructor finds yields the same circumference.
        engine = new GroundMotor(this);

        engine.redlineOPHM = _settings.engineSettings.redline;
        engine.maximumHP_OPHM = _settings.engineSettings.maxHP;

        drivenWheal = _settings.engineSettings.suspensionType;
      
        /*
         * Suspension
         */
        float dumpingRatio = 0f;
        // Parsing uses the invariant culture, so '.' is the decimal separator whatever the device
        // locale. A failed parse leaves dumpingRatio at 0.
        float.TryParse(_settings.GetSuspensionUpgrade(_settings.GetUpgradeLevel(UpgradeType.kSuspension)).value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out dumpingRatio);
        JointSuspension2D suspension = rearWheal.suspension;
        suspension.dampingRatio = dumpingRatio;
        // JointSuspension2D is a struct, so the edited copy must be assigned back. The front joint
        // also receives the rear joint's frequency and angle along with the new damping.
        rearWheal.suspension = suspension;
        frontWheal.suspension = suspension;
        
        /*
         * Set MaximumHP
         */
        float maxHp = 0f;
        // A failed parse leaves maximum HP at 0. Every torque computed in Accelerate, including
        // Breack's 3 × maximumHP, then becomes 0.
        float.TryParse(_settings.GetEngineUpgrade(_settings.GetUpgradeLevel(UpgradeType.kEngine)).value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out maxHp);
        engine.maximumHP = maxHp;


        /*
         * Set PHM
         */

        PhysicsMaterial2D whealsPhy = new PhysicsMaterial2D("tmp_whealsPhysicsMaterial");
        // Both tyres share this one new material: fixed bounciness, plus friction taken from the
        // wheals upgrade.
        whealsPhy.bounciness = 0.1f;
        float friction = 0f;
        float.TryParse(_settings.GetWhealsUpgrade(_settings.GetUpgradeLevel(UpgradeType.kWheals)).value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out friction);
        whealsPhy.friction = friction;
        rearWheal.connectedBody.collider2D.sharedMaterial = whealsPhy;
        // The collider is switched off and on after its sharedMaterial is swapped, so that the
        // physics shape picks up the new material.
        rearWheal.connectedBody.collider2D.enabled = false;
        rearWheal.connectedBody.collider2D.enabled = true;
        frontWheal.connectedBody.collider2D.sharedMaterial = whealsPhy;
        frontWheal.connectedBody.collider2D.enabled = false;
        frontWheal.connectedBody.collider2D.enabled = true;

        rearWheal.anchor = _settings.suspensionSettings.rearWheal;
        frontWheal.anchor = _settings.suspensionSettings.frontWheal;
        // Start requires a scene object named Trailer_test with a child Base that holds a
        // HingeJoint2D. Otherwise a Find call returns null and this line throws.
        GameObject.Find("Trailer_test").transform.FindChild("Base").GetComponent<HingeJoint2D>().connectedAnchor = _settings.trailerConnectedAnchor;

        
        // Copies the engine's limits into the car's public fields; AudioBehavior reads redlineOPHM
        // from here to compute its pitch.
        motorSpeed = rearWheal.connectedBody.angularVelocity;
        maximumHP = engine.maximumHP;
        maximumHP_OPHM = engine.maximumHP_OPHM;
        redlineOPHM = engine.redlineOPHM;

        prev_x = transform.position.x;

	}

	// Update is called once per frame
	void Update () {

        // JointMotor2D is a struct. These are copies, so changes only reach the joints through the
        // assignments at the end of Update.
        JointMotor2D motorRear = rearWheal.motor;
        JointMotor2D motorFront = frontWheal.motor;


        // carSpeed, motorOPHM and CurGear are taken before input is handled, so they reflect the
        // motor state left by the previous frame.
        carSpeed = Mathf.Abs(engine.GetSpeed(motorSpeed));

        motorOPHM = engine.currentOPHM;
        CurGear = engine.getGear();

        // Keyboard input takes priority over controllsState, and a negative axis makes axis true.
        // With no key held and controllsState neither left nor right, the car coasts.
        if (Input.GetButton("Horizontal")) {
            float horizontalAxis = Input.GetAxis("Horizontal");
            bool _axis = horizontalAxis < 0f;
            Accelerate(_axis, out motorRear, out motorFront);
        } else if(controllsState == GameControllsState._kLeft || controllsState == GameControllsState._kRight) {
            bool _axis = (controllsState == GameControllsState._kLeft);
            Accelerate(_axis, out motorRear, out motorFront);
        } else {
            // While coasting, the engine's revolutions decay and both joints get zero torque, so
            // the wheels roll freely. motorSpeed picks up the driven wheel's real speed, so the
            // next Accelerate starts from it.
            engine.Breack();
            motorFront.maxMotorTorque = 0f;
            motorRear.maxMotorTorque = 0f;
            //Share whaels speed
            motorSpeed = getAngularVelocity();
        }

        
        rearWheal.motor = motorRear;
        frontWheal.motor = motorFront;

        // Example: moving from x = 10 to x = 9.9 in a 0.02 s frame gives 0.1 × 0.02 × 100 = 0.2.
        horizontalSpeed = (prev_x - transform.position.x) * Time.deltaTime * 100f;
        prev_x = transform.position.x;

	}

    /// <summary>
    /// Returns the angular velocity of the wheel that sets motorSpeed while coasting. A drivenWheal
    /// outside the three cases gives 0.
    /// </summary>
    private float getAngularVelocity() {
        //Distribited driven
        switch (drivenWheal) {
                
            case SuspensionType._kAWD:
                // For AWD the front wheel counts only when the rear wheel is in the air and the
                // front one is not. In every other contact case the rear wheel's speed is used.
                if (!(isFrontWhealInAir() || !isRearWhealInAir())) {
                    return frontWheal.connectedBody.angularVelocity;
                }
                
                return rearWheal.connectedBody.angularVelocity;

            case SuspensionType._KFWD:
                return frontWheal.connectedBody.angularVelocity;

            case SuspensionType._kRWD:
                return rearWheal.connectedBody.angularVelocity;
                
        }

        return 0f;

    }

    private void Breack()
    {
        engine.Breack();
        motorSpeed = 0f;
        // With motorSpeed at 0, the joints are driven toward standstill with torque motorHP / 10 =
        // 0.3 × maximumHP. For example, 120 HP gives 36.
        motorHP = maximumHP * 3f;
        state = MoveState._kBreak;
    }


    /// <summary>
    /// Updates state from the pressed direction, then either lets the engine set motorSpeed and
    /// motorHP or calls Breack. It then writes torque and speed into the motors it hands back. The
    /// out parameters are refilled from the joints first, replacing Update's earlier copies.
    /// </summary>
    public void Accelerate(bool axis, out JointMotor2D motorRear, out JointMotor2D motorFront) {

        motorFront = frontWheal.motor;
        motorRear = rearWheal.motor;

	    switch (state) {
            case MoveState._kBreak:
                // The car leaves braking only once it already moves in the pressed direction. Axis
                // true needs horizontalSpeed above 0 and axis false needs it below 0; a speed of
                // exactly 0 keeps braking.
                if (axis) {
                    if (horizontalSpeed > 0f) {
                        state = MoveState._kNeitral;
                    }
                    else {
                        Breack();
                    }
                } else {
                    if (horizontalSpeed < 0f) {
                        state = MoveState._kNeitral;
                    } else {
                        Breack();
                    }
                }
	        break;
            // From neutral, the first press accelerates at once and fixes the direction: true
            // leads to _kFront and false to _kRear. Pressing the other way afterwards brakes.
            case MoveState._kNeitral:
                engine.Accelerate(axis);
                if (axis) {
                    state = MoveState._kFront;
                } else {
                    state = MoveState._kRear;
                }
	        break;
            case MoveState._kFront:
                if (axis) {
                    engine.Accelerate(axis);
                } else {
                    Breack();
                }
	        break;
            case MoveState._kRear:
	            if (axis) {
                    Breack();
	            } else {
                    engine.Accelerate(axis);
	            }
	        break;
        }


        // Torque is a tenth of the current power; for example, motorHP 200 gives a maxMotorTorque
        // of 20.
        float torg = motorHP / 10f;

        switch (drivenWheal) {
            case SuspensionType._kAWD:
                motorFront.maxMotorTorque = torg;
                motorRear.maxMotorTorque = torg;
                
                motorRear.motorSpeed = motorSpeed;
                motorFront.motorSpeed = motorSpeed;
                break;

            case SuspensionType._KFWD:
                
                motorFront.maxMotorTorque = torg;
                
                motorFront.motorSpeed = motorSpeed;
                // After Breack, motorSpeed is 0, so braking also drives the rear wheel toward
                // standstill. Under power the rear joint gets no torque and rolls freely.
                if (motorSpeed == 0f) {
                    motorRear.maxMotorTorque = torg;
                    motorRear.motorSpeed = motorSpeed;
                } else {
                    motorRear.maxMotorTorque = 0f;
                }

                break;

            case SuspensionType._kRWD:
                
                motorRear.maxMotorTorque = torg;

                motorRear.motorSpeed = motorSpeed;
                // Same rule with the roles swapped: the front wheel gets torque only when
                // motorSpeed is 0.
                if (motorSpeed == 0f) {
                    motorFront.maxMotorTorque = torg;
                    motorFront.motorSpeed = motorSpeed;
                } else {
                    motorFront.maxMotorTorque = 0f;
                }
                break;
        }
        
    }

    /// <summary>
    /// Stores whether each wheel is in the air; getAngularVelocity uses these flags for its AWD
    /// choice.
    /// </summary>
    public void OnWhealCollide(WhealBehavior wheal, bool inAir) {
        switch (wheal.wheal) {
            case Wheal.kFront:
                whealInAirFront = inAir;
                break;
            case Wheal.kRear:
                whealInAirRear = inAir;
                break;
        }
    }

    private bool isCarInAir() {
        return whealInAirRear && whealInAirFront;
    }

    private bool isRearWhealInAir() {
        return whealInAirRear;
    }

    private bool isFrontWhealInAir() {
        return whealInAirFront;
    }
}
