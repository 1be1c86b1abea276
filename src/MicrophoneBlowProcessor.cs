/*
 * Decides from microphone level readings whether the player is blowing. Each ProcessData call
 * converts the newest dB value to linear amplitude, smooths it with a low-pass filter and averages
 * all dB values; blowing counts only after both stay above their thresholds for more than
 * RequiredBlowTime seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class MicrophoneBlowProcessor : MicrophoneProcessor
{
    public float RequiredBlowTime = 0.5f;
    public float accumulated_blow; // seconds blown into the microphone
    public float BlowingTime;

    
    public float Alpha = 0.05f;
    private float lowpass_result;


    public float DBSumThreshold = -7.5f;
    public float LowpassActivationThreshold = 0.95f;

    private bool blowing = false;


    // Use this for initialization
    void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {

    }


    public override void ProcessData(List<float> db_list, List<float> pitch_list, float delta_time) {


        // dB to amplitude is 10^(dB/20): -6 dB gives about 0.5, 0 dB gives 1.
        float actual_value = Mathf.Pow(10, 0.05f * db_list[db_list.Count - 1]);
        lowpass_result = MicrophoneProcessor.LowPassFilter(Alpha, actual_value, lowpass_result);
        Debug.Log(lowpass_result);
        float media = 0;
        foreach (float pitch in pitch_list) {
            media += pitch;
        }
        media /= pitch_list.Count;


        float mediaDb = 0;
        for (int i = 0; i < db_list.Count; i++) {
            mediaDb += db_list[i];
        }
        mediaDb /= db_list.Count;


        if (lowpass_result > LowpassActivationThreshold && mediaDb >= DBSumThreshold) {
            BlowingTime += delta_time;
        } else {
            // Any frame below either threshold resets the run, so the required time must be
            // continuous.
            BlowingTime = 0;
        }

        if (BlowingTime > RequiredBlowTime) {
            accumulated_blow += delta_time;
            blowing = true;
        } else {
            blowing = false;
        }
    }

    public bool isUserBlowing() {
        return blowing;
    }
}
