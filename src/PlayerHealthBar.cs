using UnityEngine;

/// <summary>
/// Declares health and bar size fields; its Unity callbacks do nothing.
/// </summary>
public class PlayerHealthBar : MonoBehaviour {
    float TotalHealth;
    public float CurHealth;
    float Width, Xloc;

    void Awake() {

    }

    void Start() {

    }

    void Update() {

    }
}
