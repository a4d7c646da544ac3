/*
 * Coroutines that jitter a transform's position and rotation around the pose it had when the shake
 * began, lowering the intensity by a fixed step each frame until it reaches zero, then putting the
 * saved pose back. The three overloads differ only in the starting intensity (0.3 or i) and the
 * step (shakeDecay or d). The saved pose, the intensity and isShaking are static, so shakes
 * running at the same time share and overwrite them. Each must be run with StartCoroutine to
 * advance.
 */
using System.Collections;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    /// <summary>
    /// Step taken off the intensity each frame: from 0.3 the loop runs about 0.3 / 0.002 = 150
    /// frames.
    /// </summary>
    private static float shakeDecay = 0.002f; //이펙트 번짐 정도
    /// <summary>
    /// Set when the coroutine first runs, not when it is created, and cleared only after the loop
    /// finishes.
    /// </summary>
    public static bool isShaking = false;

    private static Vector3 originPosition;
    private static Quaternion originRotation;
    private static float shakeIntensity;

    public static IEnumerator Shake(Transform t)
    {
        isShaking = true;
        originPosition = t.position;
        originRotation = t.rotation;
        shakeIntensity = 0.3f;

        while (shakeIntensity > 0f)
        {
            // Offset of up to the current intensity in any direction, including z.
            t.position = originPosition + Random.insideUnitSphere * shakeIntensity;
            // Each quaternion component is shifted by its own random amount of up to ±0.2 ×
            // intensity; for example, ±0.06 at intensity 0.3.
            t.rotation = new Quaternion(
                    originRotation.x + Random.Range(-shakeIntensity, shakeIntensity) * 0.2f,
                    originRotation.y + Random.Range(-shakeIntensity, shakeIntensity) * 0.2f,
                    originRotation.z + Random.Range(-shakeIntensity, shakeIntensity) * 0.2f,
                    originRotation.w + Random.Range(-shakeIntensity, shakeIntensity) * 0.2f);
            shakeIntensity -= shakeDecay;
            // Unity waits one frame for any value that is not a yield instruction.
            yield return false;
        }

        // The pose is restored only when the loop runs out; a coroutine stopped early leaves the
        // transform displaced.
        t.position = originPosition;
        t.rotation = originRotation;
        isShaking = false;
    }

    public static IEnumerator Shake(Transform t, float i)
    {
        isShaking = true;
        originPosition = t.position;
        originRotation = t.rotation;
        // With i at or below zero the loop is skipped, and the pose is simply written back.
        shakeIntensity = i;

        while (shakeIntensity > 0f)
        {
            t.position = originPosition + Random.insideUnitSphere * shakeIntensity;
            t.rotation = new Quaternion(
                    originRotation.x + Random.Range(-shakeIntensity, shakeIntensity) * 0.2f,
                    originRotation.y + Random.Range(-shakeIntensity, shakeIntensity) * 0.2f,
                    originRotation.z + Random.Range(-shakeIntensity, shakeIntensity) * 0.2f,
                    originRotation.w + Random.Range(-shakeIntensity, shakeIntensity) * 0.2f);
            shakeIntensity -= shakeDecay;
            yield return false;
        }

        t.position = originPosition;
        t.rotation = originRotation;
        isShaking = false;
    }

    public static IEnumerator Shake(Transform t, float i, float d)
    {
        isShaking = true;
        originPosition = t.position;
        originRotation = t.rotation;
        shakeIntensity = i;

        while (shakeIntensity > 0f)
        {
            t.position = originPosition + Random.insideUnitSphere * shakeIntensity;
            t.rotation = new Quaternion(
                    originRotation.x + Random.Range(-shakeIntensity, shakeIntensity) * 0.2f,
                    originRotation.y + Random.Range(-shakeIntensity, shakeIntensity) * 0.2f,
                    originRotation.z + Random.Range(-shakeIntensity, shakeIntensity) * 0.2f,
                    originRotation.w + Random.Range(-shakeIntensity, shakeIntensity) * 0.2f);
            // The loop ends only if d is positive.
            shakeIntensity -= d;
            yield return false;
        }

        t.position = originPosition;
        t.rotation = originRotation;
        isShaking = false;
    }
}
