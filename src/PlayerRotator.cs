/*
 * Turns its object about z by direction times speed degrees a second while rotating is on, which
 * is 2 degrees a frame at the stub's 1/60 s. Reset stops it and restores direction 1 and angle 0.
 */
using UnityEngine;

public class PlayerRotator : MonoBehaviour
{
    public float speed = 120f;    // degrees a second

    private bool isRotating = false;
    private float direction = 1f;

    private void Update()
    {
        if (isRotating)
        {
            transform.eulerAngles += new Vector3(0, 0, direction * speed * Time.deltaTime);
        }
    }

    public void StartRotate()
    {
        isRotating = true;
    }

    public void StopRotate()
    {
        isRotating = false;
    }

    public void ChangeDirection()
    {
        direction = -direction;
    }

    public void Reset()
    {
        StopRotate();
        direction = 1f;
        transform.eulerAngles = new Vector3(0, 0, 0);
    }
}
