/*
 * Base for the engine models CarBehavior uses through its engine field. Every virtual method here
 * does nothing or returns 0 until a subclass such as GroundMotor overrides it.
 */
using UnityEngine;

public abstract class CarMotor {

    //Passed from car
    public float maximumHP;
    public float maximumSpeed;

    public float currentHP;
    public float currentSpeed;
    public float currentOPHM;

    public float maximumHP_OPHM;
    public float redlineOPHM;
    
    
    protected CarBehavior car;
    
    
    public CarMotor(CarBehavior c) {
        
        car = c;

    }

    public virtual void Breack() {
        
    }

    public virtual void Accelerate(bool axis) { 
        
    }

    public virtual float GetSpeed(float whealSpeed) {
        return 0f;
    }

    public virtual int getGear() {
        return 0;
    }
}
