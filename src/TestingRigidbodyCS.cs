/*
 * Finds "Sphere1" and rotates it -90 degrees about the forward axis over one second; after one
 * second's delay, it tweens it toward (2, 0, 7) with setRepeat(-1).
 */
using UnityEngine;

public class TestingRigidbodyCS : MonoBehaviour
{
    GameObject ball1;


    private void Start()
    {
        ball1 = GameObject.Find("Sphere1");
        LeanTween.rotateAround(ball1, Vector3.forward, -90, 1);
        LeanTween.move(ball1, new Vector3(2, 0, 7), 1).setDelay(1).setRepeat(-1);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
