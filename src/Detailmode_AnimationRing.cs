/*
 * Plays an image-sequence animation on this object's material. Start loads every Texture under the
 * Resources path RingAnimation. AnimationPlayNow then holds frame 0 through a 3 s countdown in
 * game time, after which the frames step forward in real time until the last one, which stays on
 * the material.
 */
using UnityEngine;
using System;

public class Detailmode_AnimationRing : MonoBehaviour
{

    public Texture animationTexture;
    public Material animationMaterial;
    Material thisObjectMat;

    UnityEngine.Object[] texturesObjects;
    public Texture[] textures;

    public int frameStart;
    public int frameLast;
    public int frameNow;

    string texturesPath = "RingAnimation";

    bool playingNow = false;
    bool playingNowDelayed = false;
    static float timeLeftTime = 3f;
    float timeLeft = timeLeftTime;

    float stopwatchTimeNow;
    float stopwatchStartTime;

    // Use this for initialization
    void Start()
    {
        AnimationInit();
        thisObjectMat = this.gameObject.GetComponent<Renderer>().material;
    }

    UnityEngine.Object[] ImportImageSequence(string givenPath)
    {
        return Resources.LoadAll(givenPath, typeof(Texture));
    }

    // Update is called once per frame
    void Update()
    {

        if (playingNowDelayed)
        {
            timeLeft -= Time.deltaTime;
            Debug.logger.Log("time Left:" + timeLeft);
            thisObjectMat.SetTexture("_MainTex", textures[0]);
            if (timeLeft < 0)
            {
                Debug.logger.Log("start anim");
                playingNow = true;
                playingNowDelayed = false;
                // The countdown is restored from the static default, so a later play waits the
                // full 3 s again.
                timeLeft = timeLeftTime;
            }
        }

        if (playingNow)
        {

            IncreaseTimer();

            // Elapsed real seconds are mapped linearly from 0–9 onto frames 0–frameLast, then
            // rounded and capped. With 91 textures, 4.5 s gives frame 45, and anything from 9 s on
            // gives frame 90.
            frameNow = Mathf.Min((int)Mathf.Round(Map(stopwatchTimeNow, 0, stopwatchTreshold, 0, frameLast)), frameLast);
            thisObjectMat.SetTexture("_MainTex", textures[frameNow]);

            // Reaching the last frame stops playback and resets the stopwatch, so the next
            // AnimationPlayNow starts again from the countdown.
            if (frameNow >= frameLast)
            {
                playingNow = false;
                playingNowDelayed = false;
                ResetTimers();
            }
            
        }
    }

    void AnimationInit()
    {
        texturesObjects = ImportImageSequence(texturesPath);
        textures = new Texture[texturesObjects.Length];

        for (int i = 0; i < textures.Length; i++)
        {
            textures[i] = (Texture)texturesObjects[i];
        }

        // frameLast is the highest valid index, which the frame mapping in Update clamps to.
        frameLast = textures.Length - 1;
    }

    void IncreaseTimer()
    {

        if (stopwatchStartTime == 0)
        {
            stopwatchStartTime = Time.realtimeSinceStartup;
            return;
        }

        stopwatchTimeNow = Time.realtimeSinceStartup - stopwatchStartTime;
    }

    void ResetTimers()
    {
        stopwatchTimeNow = 0;
        stopwatchStartTime = 0;
    }

    float stopwatchTreshold = 9f;

    public void AnimationPlayNow()
    {
        playingNowDelayed = true;
    }

    float Map(float x, float in_min, float in_max, float out_min, float out_max)
    {
        return (x - in_min) * (out_max - out_min) / (in_max - in_min) + out_min;
    }
}
