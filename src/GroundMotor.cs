/*
 * Converts between wheel speed and engine revolutions through the current gear. Unless axis is
 * true, Accelerate first lets Gear shift. It then derives revolutions from car.motorSpeed, adds a
 * timed rise, computes power on a curve that peaks at maximumHP_OPHM, and writes motorSpeed and
 * motorHP back into the car. Breack lowers revolutions by 100 per call, never below 1000.
 */
using UnityEngine;

public class GroundMotor : CarMotor {
    private Gear gear;
    private float whealLenght;

    private bool isRear;
    
    public GroundMotor(CarBehavior c): base (c) {
        
        gear = new Gear();
        //Wheal Lenght
        float whealRadius = c.gameObject.GetComponentInChildren<CircleCollider2D>().radius;
        whealLenght = 2f * Mathf.PI * whealRadius;
    }

    public override void Breack() {
        if (currentOPHM > 1f) {
            currentOPHM -= 100f;
            if (currentOPHM < 1000f) {
                currentOPHM = 1000f;
            }
        }
        if (!isRear) {
            gear.NeedChangeGear(currentOPHM, redlineOPHM);
        }
    }

    public override float GetSpeed(float whealSpeed) {
        return whealLenght * whealSpeed / 60f;
    }

    public override int getGear() {
        return gear.gear;
    }

    public override void Accelerate(bool axis) {
        
        // Gearbox 
        isRear = axis;
        if (!isRear) {
            gear.NeedChangeGear(currentOPHM, redlineOPHM);
        }
        float gearRatio = 1f / gear.GetRatio();
        //Calculate Ophm from wheal speed
        currentOPHM = Mathf.Max(Mathf.Abs(car.motorSpeed / gearRatio), 1000f);
        currentOPHM += gear.GetRatio() * (1000f * Time.deltaTime);
        if (currentOPHM > redlineOPHM) {
            return ;
        }

        currentHP = maximumHP * Mathf.Abs(curToMaxHP() + Mathf.Pow(curToMaxHP(), 2) - Mathf.Pow(curToMaxHP(), 3));

        car.motorSpeed = gearRatio * currentOPHM * (axis ? 1 : -1);
        car.motorHP = currentHP;
    }

    private float curToMaxHP() {
        return currentOPHM / maximumHP_OPHM;
    }
    
}
