/*
 * Swaps the bullet prefab PlayerController fires by colour code "B", "R" or "G". StatusController
 * reaches GetBullet through SendMessage when the colour changes, and any other code leaves the
 * loaded bullet unchanged.
 */
using UnityEngine;

public class PowerManager : MonoBehaviour {
    PlayerController Con;
    [SerializeField] GameObject BlueBullet;
    [SerializeField] GameObject RedBullet;
    [SerializeField] GameObject GreenBullet;

    // Start is called before the first frame update
    void Start() {

    }

    void Awake() {
        Con = GetComponent<PlayerController>();
    }
    // Update is called once per frame
    void Update() {

    }

    public void GetBullet(string C) {
        switch (C) {
            case "B":
                Con.LoadedBullet = BlueBullet;
                break;
            case "R":
                Con.LoadedBullet = RedBullet;
                break;
            case "G":
                Con.LoadedBullet = GreenBullet;
                break;
            default:
                break;
        }
    }
}
