/*
 * Plain data holder grouping a suspension type with integer redline and maxHP fields.
 */
using UnityEngine;

public class EngineSettings
{
    public SuspensionType suspensionType;
    public int redline;
    public int maxHP;

    public EngineSettings() { }
}
