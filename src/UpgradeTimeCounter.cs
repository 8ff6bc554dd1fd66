/*
 * Runs a countdown of time seconds that carries across restarts by subtracting the seconds since
 * the saved moment, showing hh:mm:ss. At zero it enables buttonReset, shows Free and invokes
 * onTimeFinished on each frame that Update runs while the timer stays at zero. ResetClock saves
 * now and restarts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UpgradeTimeCounter : TimeMaster {

    float timer;
    public float time;
    public Button buttonReset;
    public Text timeLabel;
    public bool timeOver = false;

    public UnityEvent onTimeFinished;

    // Use this for initialization
    void Start () {
        timer = time;
        timer -= CheckDate ();
    }

    // Update is called once per frame
    void Update () {
        if (timer <= 0) {
            timeOver = true;
            timer = 0;
            buttonReset.interactable = true;

            timeLabel.text = "Free";
            onTimeFinished.Invoke ();
            return;

        } else if (!timeOver) {

            timer -= Time.deltaTime;
            buttonReset.interactable = false;

        }

        timeLabel.text = TimeSpan.FromSeconds ((int) timer).ToString ();
    }

    public void ResetClock () {
        SaveDate ();
        timer = time;
        timer -= CheckDate ();
        timeOver = false;
    }

}
