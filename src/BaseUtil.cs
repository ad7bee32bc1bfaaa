/*
 * Holds shared delegate types and a default Color32 with all channels zero.
 */
using UnityEngine;

public class BaseUtil
{

    public delegate void BaseDelegate();
    public delegate void IntDelegate(int i);

    //empty color object
    public static Color32 emptyColor = new Color32();
}
