using UnityEngine;

public class MultiColor : MonoBehaviour {

    public ParticleSystem particleSystem;

    private ParticleSystem.Particle[] particles;
    private int totalParticles = 0;
    private Color32 color = new Color32();

    // Use this for initialization
    void Start() {
        // This replaces any emitter assigned in the inspector.
        particleSystem = GetComponent<ParticleSystem>();
        totalParticles = particleSystem.particleCount;
        particles = new ParticleSystem.Particle[totalParticles];
        particleSystem.GetParticles(particles);
    }


    // Update is called once per frame
    void Update() {
        // The live particles are read again each frame, so only their colour changes; the array
        // grows when more are alive than it holds.
        if (particles.Length < particleSystem.particleCount) {
            particles = new ParticleSystem.Particle[particleSystem.particleCount];
        }
        totalParticles = particleSystem.GetParticles(particles);
        for (int i = 0; i < totalParticles; i++) {
            // Alpha is fixed at 1 so every particle stays fully opaque; the Color converts to
            // Color32 on assignment.
            color = new Color(UnityEngine.Random.Range(0.0f, 1.0f), UnityEngine.Random.Range(0.0f, 1.0f), UnityEngine.Random.Range(0.0f, 1.0f), 1.0f);
            particles[i].startColor = color;
        }
        particleSystem.SetParticles(particles, totalParticles);
    }
}
