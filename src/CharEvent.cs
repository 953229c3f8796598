/*
 * Plays a named tk2d animation clip on request; "none" only clears the playing flag and leaves the
 * current clip running. Awake caches the sprite and animator and resets the sprite color to white.
 */
using UnityEngine;

public class CharEvent : BuMonoBehaviour {
    protected tk2dSprite sprite;

    protected tk2dSpriteAnimator anim;

    private bool isAnimePlaying;

    public void PlayAnimation(string n = "none")
    {
        if (n == "none") {
            this.isAnimePlaying = false;
        }
        else {
            this.isAnimePlaying = true;
            this.anim.Play(n);
        }
    }

    private void Awake()
    {
        this.sprite = base.GetComponent<tk2dSprite>();
        this.anim = base.GetComponent<tk2dSpriteAnimator>();
        this.sprite.color = UnityEngine.Color.white;
        this.isAnimePlaying = false;
    }
}
