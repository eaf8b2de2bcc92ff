using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Moves or shakes its own object over frames. A move's speed is journeys per second, so any move
/// takes 1/speed seconds; each callback runs once, when its move is done.
/// </summary>
public class Animate : MonoBehaviour
{
    public void MoveTo(Vector3 target, float speed, Action callback = null)
    {
        MoveFromTo(transform.position, target, speed, callback);
    }

    public void MoveTo(Transform target, float speed, Action callback = null)
    {
        StartCoroutine(Move(transform.position, () => target.position, speed, callback));
    }

    public void MoveFromTo(Vector3 from, Vector3 to, float speed, Action callback = null)
    {
        StartCoroutine(Move(from, () => to, speed, callback));
    }

    public void MoveToAndBack(Transform target, float speed, float distance, Action onReached, Action onReturned = null)
    {
        MoveToAndBack(target.position, speed, distance, onReached, onReturned);
    }

    /// <summary>
    /// Goes distance toward the target, never past it, and returns to where it started.
    /// </summary>
    public void MoveToAndBack(Vector3 target, float speed, float distance, Action onReached, Action onReturned = null)
    {
        Vector3 start = transform.position;
        float length = Vector3.Distance(start, target);
        Vector3 end = length > 0 ? Vector3.Lerp(start, target, distance / length) : start;
        MoveFromTo(start, end, speed, () =>
        {
            onReached?.Invoke();
            MoveFromTo(end, start, speed, onReturned);
        });
    }

    /// <summary>
    /// Shakes about where it stands for duration seconds; speed is shakes per second.
    /// </summary>
    public void Shake(float amount, float speed, float duration, Action callback = null)
    {
        StartCoroutine(Shaking(amount, speed, duration, callback));
    }

    public void WaitFor(float seconds, Action callback)
    {
        StartCoroutine(Waiting(seconds, callback));
    }

    private IEnumerator Move(Vector3 from, Func<Vector3> to, float speed, Action callback)
    {
        for (float progress = 0; progress < 1; progress += Time.deltaTime * speed)
        {
            transform.position = Vector3.Lerp(from, to(), progress);
            yield return null;
        }
        transform.position = to();
        callback?.Invoke();
    }

    private IEnumerator Shaking(float amount, float speed, float duration, Action callback)
    {
        // Offsets are added and taken back, so a move running at the same time keeps its path.
        Vector3 offset = Vector3.zero;
        for (float time = 0; time < duration; time += Time.deltaTime)
        {
            Vector3 next = transform.right * (amount * Mathf.Sin(time * speed * 2 * Mathf.PI));
            transform.position += next - offset;
            offset = next;
            yield return null;
        }
        transform.position -= offset;
        callback?.Invoke();
    }

    private IEnumerator Waiting(float seconds, Action callback)
    {
        for (float time = 0; time < seconds; time += Time.deltaTime)
        {
            yield return null;
        }
        callback?.Invoke();
    }
}
