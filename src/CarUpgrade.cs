/*
 * Plain data holder pairing integer level and cost with an untyped value that readers must cast.
 */
using UnityEngine;

public class CarUpgrade
{
    public int level;
    public int cost;
    public object value;

    public CarUpgrade() { }
}
