/*
 * Holds a car's gear ratios and the current gear, which is 1-based, so GetRatio reads
 * gearRatio[gear - 1]. The constructor replaces the default ratios with the transmission upgrade
 * value split on ';'; any item that fails to parse becomes 0. NeedChangeGear moves one step per
 * call and never goes past the first or last gear.
 */
using System;
using System.Globalization;
using UnityEngine;

public class Gear {
    public float[] gearRatio = new[] {3.8f, 2.2f, 1f};
    public int gear = 1;
    
    public Gear() {
        CarSettings _settings = Player.Instance.carSettings;
        string str = _settings.GetTransmissionUpgrade(_settings.GetUpgradeLevel(UpgradeType.kTransmission)).value.ToString();
        string[] arr = str.Split(new[] { ';' });
        
        gearRatio = new float[arr.Length];
        
        for (int i = 0; i < arr.Length; i++) {
            string item = arr[i];
            float val;
            float.TryParse(item, NumberStyles.Float, CultureInfo.InvariantCulture, out val);
            gearRatio[i] = val;
        }
    }

    public float GetRatio() {
        return gearRatio[gear - 1];
    }

    private void ShiftUP() {
        if (gear < gearRatio.Length) {
            gear++;
        }
    }

    private void ShiftDOWN() {
        if (gear > 1) {
            gear--;
        }
    }

    public void NeedChangeGear(float OPHM, float redline) {
        if (OPHM > redline) {
            ShiftUP();
        }

        // Both checks run on every call. With a redline below 2000, a value between the two would
        // shift up and then straight back down.
        if (OPHM < 2000f) {
            ShiftDOWN();
        }
    }
}
