/*
 * Flies sprites along randomly chosen bezier paths toward a goal, fading and shrinking them as
 * they travel. As each sprite arrives, it flashes a goal flare and dispatches a signal. Start
 * hides every sprite and gives each one a path. Animate then arms a number of them, and Update
 * advances armed pairs every frame until their parameter passes 1. Animate must run after Start,
 * because it reads the pairs array that Start builds.
 */
using System;
using Assets.External_Assets.Utils;
using strange.extensions.signal.impl;
using UnityEngine;
using Random = UnityEngine.Random;

public class ProgressingAnimation : MonoBehaviour
{
    public PolyBezier[] beziers;
    public SpriteRenderer[] sprites;
    public SpriteRenderer GoalFlare;

    private Pair[] pairs;

    public Signal  AnimationInGoalSignal = new Signal();

    private void Start()
    {

        pairs = new Pair[sprites.Length];
        for (int i = 0; i < sprites.Length; i++)
        {
            SpriteRenderer sprite = sprites[i];
            sprite.enabled = false;

            pairs[i] = new Pair();
            // The path is chosen once per sprite, so repeated Animate calls reuse the same path
            // for each sprite.
            pairs[i]._wayIndex = Random.Range(0,beziers.Length); 
            pairs[i]._sprite = sprite;
        }

        // sharedMaterial changes the material used by every renderer sharing it. An alpha of 0
        // marks the flare as idle.
        GoalFlare.sharedMaterial.color = new Color(1,1,1,0);
    }

    private void Update()
    {
        for (int i = 0; i < pairs.Length; i++)
        {
            Pair pair = pairs[i];
            if (!pair._completed)
            {

                pair._startDelay = pair._startDelay - Time.smoothDeltaTime;
                if (pair._startDelay <= 0)
                {
                    if (pair._sprite.enabled == false)
                    {
                        pair._sprite.enabled = true;
                    }

                    // Speed grows 2% per frame while below 1, so sprites accelerate. For example,
                    // 0.3 passes 1 after about 61 frames.
                    pair._t = pair._t + pair._speed*Time.smoothDeltaTime;
                    if (pair._speed < 1)
                        pair._speed *= 1.02f;

                    pair._sprite.transform.localPosition = MathHelper._pointOnLineMultiLine(
                        beziers[pair._wayIndex]._waypoints, pair._t);

                    // At t = 1, alpha is 0.7 and scale is 0.3, so a sprite arrives still visible
                    // at 30% of its size.
                    pair._sprite.material.color = new Color(1,1,1,(1-pair._t*0.3f));
                    float scale = 1 - (pair._t*0.7f);
                    pair._sprite.transform.localScale = new Vector3(scale,scale);

                    // Each completion restarts the flare at full alpha and scale 1, even if an
                    // earlier flash is still fading.
                    if (pair._t > 1)
                    {
                        pair._sprite.enabled = false;
                        pair._completed = true;
                        AnimationInGoal();
                    }
                }
            }
        }


        // The flare loses 4 alpha per second, so a flash lasts about a quarter second while
        // growing 0.05 per frame.
        if (GoalFlare.sharedMaterial.color.a > 0)
        {
            GoalFlare.sharedMaterial.color = new Color(1,1,1,GoalFlare.sharedMaterial.color.a - (4*Time.smoothDeltaTime));
            GoalFlare.transform.localScale = new Vector3(GoalFlare.transform.localScale.x + 0.05f,GoalFlare.transform.localScale.y + 0.05f,1);
        }
    }

    void AnimationInGoal()
    {
        GoalFlare.sharedMaterial.color = new Color(1,1,1,1);
        GoalFlare.transform.localScale = new Vector3(1,1,1);
        AnimationInGoalSignal.Dispatch();
    }


    public void Animate(int spriteCount)
    {
    
        if (spriteCount < 2)
            spriteCount = 2;

        // The clamp to Length − 1 means the last sprite is never launched. The clamp to 2 means a
        // request for 0 still launches two sprites.
        if (spriteCount > pairs.Length - 1)
            spriteCount = pairs.Length - 1;

        for (int i = 0; i < spriteCount; i++)
        {
            Pair pair = pairs[i];
            // Starts are staggered across 0.4 s. With 4 sprites, the delays are 0, 0.1, 0.2 and
            // 0.3.
            pair._startDelay = ((float) i/spriteCount)*0.4f;
            pair._sprite.transform.localPosition = beziers[pair._wayIndex]._waypoints[0];
            pair._speed = Random.Range(0.3f, 0.45f);
            pair._t = 0;
            pair._completed = false;
        }
    }
}



class Pair
{
    public float _t = 0;
    public float _startDelay = 0;
    public float _speed = 0;
    /// <summary>
    /// Starting as completed keeps Update from moving a pair until Animate arms it.
    /// </summary>
    public bool _completed = true;
    public int _wayIndex;
    public SpriteRenderer _sprite;
}
