using UnityEngine;

/// <summary>
/// エフェクトを扱う。
/// </summary>
public class Particle : MonoBehaviour {
    private ParticleSystem particleSystem;

	// Use this for initialization
	void Start () {
        particleSystem = gameObject.GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
        // This needs a ParticleSystem on this object, and the whole object is destroyed once the
        // system finishes.
        if(!particleSystem.IsAlive()) {
            Destroy(gameObject);
        }
	}
}
