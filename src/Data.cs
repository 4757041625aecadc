/*
 * Five public string fields with no behavior.
 */
using UnityEngine;

public class Data {
    public string id;
    public string state;
    public string timeInterval;
    public string totalClickTime;
    public string act;
}
