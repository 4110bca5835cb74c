/*
 * Animates a fluid every AnimRate seconds by giving all body renderers the same body frame and
 * also setting the top renderer. When the player touches it, damage is sent with the fluid's Type.
 * A player whose colour matches a non-"B" Type goes to WarpPlayer; any other player is launched
 * upward.
 */
using UnityEngine;

public class FluidScript : MonoBehaviour {
    [SerializeField] Sprite[] Top, Body;
    [SerializeField] SpriteRenderer Top_SR;
    [SerializeField] SpriteRenderer[] Body_SR;
    [SerializeField] string Type;

    int CurFrame = 0;
    float AnimDT = 0.2f, AnimRate = 0.2f;

    void Awake() {

    }

    void Start() {

    }

    void Update() {
        AnimDT -= Time.deltaTime;
        FluidAnim();
    }

    void OnCollisionEnter2D(Collision2D Col) {
        if (Col.gameObject.tag == "Player") {
            // SendMessage reaches whichever components on the player define DealFluidDamage and
            // passes them the Type string.
            Col.gameObject.SendMessage("DealFluidDamage", Type);
            StatusController Stat = Col.gameObject.GetComponent<StatusController>();
            if (Stat.ColourMode == Type && Stat.ColourMode != "B") {
                //Warp Script
                WarpPlayer();
            } else {
                Col.gameObject.SendMessage("ForceJump", 20);
            }
        }
    }

    void WarpPlayer() {

    }

    void FluidAnim() {
        if (AnimDT <= 0f) {
            AnimDT = AnimRate;
            for (int i = 0; i < Body_SR.Length; i++) {
                Body_SR[i].sprite = Body[CurFrame];
            }
            Top_SR.sprite = Top[CurFrame % 1];

            // The index wraps on Top's length while it also indexes Body, so Body needs at least
            // as many frames as Top.
            if (CurFrame == (Top.Length - 1)) {
                CurFrame = 0;
            } else {
                CurFrame++;
            }
        }
    }

    void AnimCore(Sprite[] Set) {

    }
}
