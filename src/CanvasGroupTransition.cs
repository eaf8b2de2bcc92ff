/*
 * Fades a CanvasGroup's alpha in and out along an AnimationCurve, one coroutine step per frame.
 * Start can hide the group at once. PlayForward and PlayReverse stop any running fade and start
 * one toward curve time 1 or 0. Both coroutines share the timer field, so a fade resumes from
 * where the last one stopped. When controlInteractable is set, interactable and blocksRaycasts
 * follow the chosen direction at once instead of waiting for the fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CanvasGroupTransition : AbstractTransition
{
    [SerializeField] private CanvasGroup canvasGroup;
    [SerializeField] private AnimationCurve animationCurve;
    /// <summary>
    /// Hides the group in Start without a fade; timer is already 0 then, so a later PlayForward
    /// fades from the start of the curve.
    /// </summary>
    [SerializeField] private bool startHidden;
    [SerializeField] private bool controlInteractable;
    /// <summary>
    /// Curve time shared by both directions and kept between calls. If a reverse starts when a
    /// forward fade is at 0.6, it counts down from 0.6 rather than from 1.
    /// </summary>
    private float timer;

    private void Start()
    {
        if (startHidden)
        {
            canvasGroup.alpha = 0;
            if (controlInteractable)
            {
                canvasGroup.interactable = false;
                canvasGroup.blocksRaycasts = false;
            }
        }
    }

    public override void PlayForward()
    {
        Debug.Log(gameObject.activeInHierarchy);
        // Unity starts a coroutine only while this object is active in the hierarchy. A fade the
        // other way stops first, so the two do not undo each other.
        StopAllCoroutines();
        StartCoroutine(TransitionForward());
        // Input is enabled as soon as the fade begins, while alpha may still be near 0.
        if (controlInteractable)
        {
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
        }
    }

    public override void PlayReverse()
    {
        Debug.Log(gameObject.activeInHierarchy);
        StopAllCoroutines();
        StartCoroutine(TransitionBackward());
        // Input is cut off at once, while the panel is still fading out.
        if (controlInteractable)
        {
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;
        }
    }

    /// <summary>
    /// Adds the frame time until timer reaches 1 and sets alpha from the curve at each step. Timer
    /// can overshoot by part of a frame, for example 0.98 + 0.03 = 1.01, and the curve is evaluated
    /// at that value.
    /// </summary>
    private IEnumerator TransitionForward()
    {
        while (timer < 1)
        {
            timer += Time.deltaTime;
            canvasGroup.alpha = animationCurve.Evaluate(timer);
            yield return null;
        }
    }

    private IEnumerator TransitionBackward()
    {
        // Mirror of the forward loop, counting down to 0. It can end slightly below 0, and the
        // curve is evaluated there.
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            canvasGroup.alpha = animationCurve.Evaluate(timer);
            yield return null;
        }
    }
}
