/*
 * Drives a sprite's direction-based animation for side-view movement. Start restores the base clip
 * name from a per-object GameState key, or derives it from the current clip by cutting the
 * two-character direction suffix. It then builds per-direction name tables for walking and, when
 * enabled, for bar, stair, idle and neutral poses. Each frame, Update measures how long the
 * position has not changed: 0.1 s still makes the character neutral, and 2 s more makes it idle.
 * PlayDirAnimation then plays the clip for charDir from the matching table, unless PlayAnimation
 * has taken over with a named clip.
 */
using UnityEngine;

public class CharacterSideview : BuMonoBehaviour {
    protected tk2dSprite sprite;

    protected tk2dSpriteAnimator anim;

    private bool isAnimePlaying;

    /// <summary>
    /// Used only for the bar and stair tile tests; Awake looks it up on the scene object named
    /// "map".
    /// </summary>
    protected Map.MapProvider map;

    /// <summary>
    /// When set, SetCharDir reduces directions to horizontal ones instead of the four main
    /// directions.
    /// </summary>
    [UnityEngine.Header("Option")]
    public bool isHorizontalOnly;

    public bool isBarEnable;

    public bool isStairEnable;

    public bool isIdleEnable;
    
    private bool isIdling;

    public bool isNeutralEnable;

    /// <summary>
    /// Keyed by charDir. SetDirAnimationName fills only Up, Down, Right and Left, so a charDir
    /// outside those four makes PlayDirAnimation throw KeyNotFoundException.
    /// </summary>
    private System.Collections.Generic.Dictionary<Dir8, string> dirAnimationName = new System.Collections.Generic.Dictionary<Dir8, string>();

    /// <summary>
    /// The bar, stair, neutral and idle tables are refilled only while their mode flag is on, and
    /// PlayDirAnimation reads each one only under that same flag.
    /// </summary>
    private System.Collections.Generic.Dictionary<Dir8, string> dirAnimationNameAtBar = new System.Collections.Generic.Dictionary<Dir8, string>();

    private System.Collections.Generic.Dictionary<Dir8, string> dirAnimationNameAtStair = new System.Collections.Generic.Dictionary<Dir8, string>();

    private System.Collections.Generic.Dictionary<Dir8, string> dirAnimationNameAtNeutral = new System.Collections.Generic.Dictionary<Dir8, string>();

    private System.Collections.Generic.Dictionary<Dir8, string> dirAnimationNameAtIdle = new System.Collections.Generic.Dictionary<Dir8, string>();

    /// <summary>
    /// Position from the previous frame, compared with Unity's Vector3 equality to detect standing
    /// still.
    /// </summary>
    private UnityEngine.Vector3 oldPosition;

    private bool isNeutraling;

    [UnityEngine.Header("Animation")]
    public bool isDirAnimeEnable = true;

    public Dir8 charDir = Dir8.Right;

    /// <summary>
    /// Clip name without its direction suffix; for example, "hero" yields "hero_R" for Right.
    /// "none" or empty turns off directional playback.
    /// </summary>
    private string baseAnime = string.Empty;

    /// <summary>
    /// Built in Awake as "__&lt;object name&gt;__baseAnime", so the saved base clip follows the
    /// GameObject's name.
    /// </summary>
    private string baseAnimeKey = string.Empty;

    /// <summary>
    /// Seconds of continued neutral state before idling; it counts down only while neutral and is
    /// reset to 2 otherwise.
    /// </summary>
    private float idleTimer = 2f;

    /// <summary>
    /// Seconds without movement before the character counts as neutral; any movement resets it to
    /// 0.1.
    /// </summary>
    private float neutralTimer = 0.1f;

    /// <summary>
    /// Reached by name through BroadcastMessage("SetCharDir"). If the reduced direction is Neutral,
    /// the old facing is kept, so stopping never clears charDir.
    /// </summary>
    public void SetCharDir(Dir8 d)
    {
        if (this.isHorizontalOnly) {
            d = DirUtil.Dir8ToDirH(d);
        }
        else {
            d = DirUtil.Dir8ToDir4(d);
        }
        if (d == Dir8.Neutral) {
            return;
        }
        this.charDir = d;
    }

    /// <summary>
    /// Appends fixed suffixes to baseAnime. With "hero", Right gives "hero_R", idle Right gives
    /// "hero_IR" and neutral Up gives "hero_NU". On a bar only Right uses "_BR" and every other
    /// direction uses "_BL". On a stair every direction maps to "_U".
    /// </summary>
    private void SetDirAnimationName()
    {
        this.dirAnimationName.Clear();
        this.dirAnimationName[Dir8.Up] = this.baseAnime + "_U";
        this.dirAnimationName[Dir8.Down] = this.baseAnime + "_D";
        this.dirAnimationName[Dir8.Right] = this.baseAnime + "_R";
        this.dirAnimationName[Dir8.Left] = this.baseAnime + "_L";
        if (this.isBarEnable) {
            this.dirAnimationNameAtBar.Clear();
            this.dirAnimationNameAtBar[Dir8.Up] = this.baseAnime + "_BL";
            this.dirAnimationNameAtBar[Dir8.Down] = this.baseAnime + "_BL";
            this.dirAnimationNameAtBar[Dir8.Right] = this.baseAnime + "_BR";
            this.dirAnimationNameAtBar[Dir8.Left] = this.baseAnime + "_BL";
        }
        if (this.isStairEnable) {
            this.dirAnimationNameAtStair.Clear();
            this.dirAnimationNameAtStair[Dir8.Up] = this.baseAnime + "_U";
            this.dirAnimationNameAtStair[Dir8.Down] = this.baseAnime + "_U";
            this.dirAnimationNameAtStair[Dir8.Right] = this.baseAnime + "_U";
            this.dirAnimationNameAtStair[Dir8.Left] = this.baseAnime + "_U";
        }
        if (this.isIdleEnable) {
            this.dirAnimationNameAtIdle.Clear();
            this.dirAnimationNameAtIdle[Dir8.Up] = this.baseAnime + "_IU";
            this.dirAnimationNameAtIdle[Dir8.Down] = this.baseAnime + "_ID";
            this.dirAnimationNameAtIdle[Dir8.Right] = this.baseAnime + "_IR";
            this.dirAnimationNameAtIdle[Dir8.Left] = this.baseAnime + "_IL";
        }
        if (this.isNeutralEnable) {
            this.dirAnimationNameAtNeutral.Clear();
            this.dirAnimationNameAtNeutral[Dir8.Up] = this.baseAnime + "_NU";
            this.dirAnimationNameAtNeutral[Dir8.Down] = this.baseAnime + "_ND";
            this.dirAnimationNameAtNeutral[Dir8.Right] = this.baseAnime + "_NR";
            this.dirAnimationNameAtNeutral[Dir8.Left] = this.baseAnime + "_NL";
        }
    }

    /// <summary>
    /// Priority is bar, then stair, then idle, then neutral, then walking. Bar and stair need their
    /// mode enabled.
    /// </summary>
    private void PlayDirAnimation()
    {
        // No base clip is known, so there is nothing to build a directional name from.
        if (this.baseAnime == "none" || this.baseAnime == string.Empty) {
            return;
        }
        if (this.isBarEnable && this.map.IsBar(base.transform.position)) {
            this.anim.Play(this.dirAnimationNameAtBar[this.charDir]);
        }
        else if (this.isStairEnable && this.map.IsStair(base.transform.position)) {
            this.anim.Play(this.dirAnimationNameAtStair[this.charDir]);
        }
        else if (this.isIdleEnable && this.isIdling) {
            this.anim.Play(this.dirAnimationNameAtIdle[this.charDir]);
        }
        else if (this.isNeutralEnable && this.isNeutraling) {
            this.anim.Play(this.dirAnimationNameAtNeutral[this.charDir]);
        }
        else {
            this.anim.Play(this.dirAnimationName[this.charDir]);
        }
    }

    /// <summary>
    /// A real name plays that clip and sets isAnimePlaying, which stops Update from calling
    /// PlayDirAnimation. "none" hands control back, and the next Update plays the directional clip
    /// again.
    /// </summary>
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

    /// <summary>
    /// Stores the name under baseAnimeKey so BaseAnimeInit restores it later, then rebuilds every
    /// name table. The key is built in Awake, which must already have run.
    /// </summary>
    public void SetBaseAnime(string name)
    {
        this.baseAnime = name;
        GameState.Instance.SetKey(this.baseAnimeKey, this.baseAnime);
        this.SetDirAnimationName();
    }

    private void Awake()
    {
        this.sprite = base.GetComponent<tk2dSprite>();
        this.anim = base.GetComponent<tk2dSpriteAnimator>();
        this.sprite.color = UnityEngine.Color.white;
        this.isAnimePlaying = false;
        // For example, an object named "npc" uses the key "__npc__baseAnime".
        this.baseAnimeKey = "__" + base.gameObject.name + "__baseAnime";
        this.map = UnityEngine.GameObject.Find("map").GetComponent<Map.MapProvider>();
    }

    /// <summary>
    /// A stored "_NULL_" is treated as no saved value. The base is then taken from the playing
    /// clip, for example "hero_R" becomes "hero", which needs a current clip whose name has at
    /// least two characters. The result is saved so later loads skip this step.
    /// </summary>
    private void BaseAnimeInit()
    {
        this.baseAnime = GameState.Instance.GetKey(this.baseAnimeKey);
        if (this.baseAnime == "_NULL_") {
            this.baseAnime = this.anim.CurrentClip.name;
            if (this.isDirAnimeEnable) {
                this.baseAnime = this.baseAnime.Substring(0, this.baseAnime.Length - 2);
            }
            GameState.Instance.SetKey(this.baseAnimeKey, this.baseAnime);
        }
        this.SetDirAnimationName();
    }

    private void Start()
    {
        this.BaseAnimeInit();
        // Seeding the previous position makes the first Update see no movement instead of a jump
        // from the origin.
        this.oldPosition = base.transform.position;
    }

    private void Update()
    {
        if (this.oldPosition == base.transform.position) {
            this.neutralTimer -= UnityEngine.Time.deltaTime;
        }
        else {
            this.neutralTimer = 0.1f;
        }
        // Neutral starts only once the timer passes below zero, a little over 0.1 s of standing
        // still. Idle then needs 2 more seconds, about 2.1 s in all.
        this.isNeutraling = this.neutralTimer < 0f;
        this.oldPosition = base.transform.position;
        if (this.isNeutraling) {
            this.idleTimer -= UnityEngine.Time.deltaTime;
        }
        else {
            this.idleTimer = 2f;
        }
        this.isIdling = this.idleTimer < 0f;
        // Replays the directional clip every frame while no named clip from PlayAnimation is
        // active.
        if (this.isDirAnimeEnable && !this.isAnimePlaying) {
            this.PlayDirAnimation();
        }
    }
}
