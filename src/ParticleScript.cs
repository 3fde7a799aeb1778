/*
 * Plays the attached particle system once a timer passes delayTime. Any positive inspector delay
 * is replaced by a random 3 to 5 seconds.
 */
using UnityEngine;

public class ParticleScript : MonoBehaviour {

    ParticleSystem bubble;
    public float delayTime;

    private float timer;
    private bool timeOut;

    // Use this for initialization
    void Start() {
        bubble = this.gameObject.GetComponent<ParticleSystem>();

        if (this.delayTime > 0) {
            this.delayTime = Random.Range(3f, 5f);
        }
    }

    // Update is called once per frame
    void Update() {
        if (!timeOut) {
            timer += Time.deltaTime;
        }

        if (timer > delayTime) {
            bubble.Play();
        }
    }
}
