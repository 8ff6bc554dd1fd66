/*
 * Measures wall-clock seconds since a moment saved in PlayerPrefs under the key in saveLocation,
 * so subclasses can count time passed while closed; SaveDate stores the current moment there.
 */
using UnityEngine;

public class TimeMaster : MonoBehaviour {
    private System.DateTime currentDate;
    private System.DateTime oldDate;

    public string saveLocation;

    void Awake () {}

    public float CheckDate () {
        currentDate = System.DateTime.Now;
        oldDate = System.DateTime.FromBinary (System.Convert.ToInt64 (PlayerPrefs.GetString (saveLocation, "1")));

        return (float) currentDate.Subtract (oldDate).TotalSeconds;
    }

    public void SaveDate () {
        PlayerPrefs.SetString (saveLocation, System.DateTime.Now.ToBinary ().ToString ());
    }

}
