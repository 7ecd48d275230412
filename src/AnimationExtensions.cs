/*
 * Adds a Play extension for Animation. With useTimeScale false it drives the clip by hand from
 * real time, so it keeps running while Time.timeScale is zero, and it calls onComplete once a
 * non-looping clip ends. With useTimeScale true it just starts the clip.
 */
using System.Collections;
using System;
using UnityEngine;

public static class AnimationExtensions
{
    /// <summary>
    /// Must be run through StartCoroutine. Only the unscaled path waits or calls onComplete, and
    /// the other branch returns at once without calling it.
    /// </summary>
    public static IEnumerator Play(this Animation animation, string clipName, bool useTimeScale, Action onComplete)
    {
        if (useTimeScale == false)
        {
            // get clip
            var _currState = animation[clipName];
            var isPlaying = true;

            // keep track of time
            float _progressTime = 0f;
            float _timeAtLastFrame = 0f;
            float _timeAtCurrentFrame = 0f;
            var deltaTime = 0f;

            // animate
            animation.Play(clipName);
            _timeAtLastFrame = Time.realtimeSinceStartup;

            while (isPlaying)
            {
                _timeAtCurrentFrame = Time.realtimeSinceStartup;
                // The step is measured with realtimeSinceStartup, which keeps advancing when
                // Time.timeScale is 0.
                deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
                _timeAtLastFrame = _timeAtCurrentFrame;

                _progressTime += deltaTime;
                // For example, a 2 s clip after 0.5 s of real time gets normalizedTime 0.25, and
                // Sample applies that pose at once.
                _currState.normalizedTime = _progressTime / _currState.length;
                animation.Sample();

                if (_progressTime >= _currState.length)
                {
                    // A looping clip rewinds to zero and never leaves the loop, so onComplete is
                    // never called for it.
                    if (_currState.wrapMode != WrapMode.Loop)
                    {
                        isPlaying = false;
                    }
                    else
                    {
                        _progressTime = 0f;
                    }
                }

                yield return new WaitForEndOfFrame();
            }

            yield return null;

            if (onComplete != null)
            {
                onComplete();
            }
        }
        else
        {
            animation.Play(clipName);
        }
    }
}
