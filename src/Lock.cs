/*
 * Runs the two ends of a round as coroutines: Wrong waits for CameraShake.Shake on the main
 * camera, and Unlock lifts the shackle 0.5 for one second, then puts it back. Each then calls
 * Controller.Instance.Reset.
 */
using System.Collections;
using UnityEngine;

public class Lock : MonoBehaviour
{
    public Transform shackle;

    public void Wrong()
    {
        StartCoroutine(WrongRoutine());
    }

    public void Unlock()
    {
        StartCoroutine(UnlockRoutine());
    }

    private IEnumerator WrongRoutine()
    {
        yield return StartCoroutine(CameraShake.Shake(Camera.main.transform));

        Controller.Instance.Reset();
    }

    private IEnumerator UnlockRoutine()
    {
        Vector3 closed = shackle.localPosition;

        shackle.localPosition = closed + new Vector3(0, 0.5f, 0);
        yield return new WaitForSeconds(1f);
        shackle.localPosition = closed;

        Controller.Instance.Reset();
    }
}
