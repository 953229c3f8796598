/*
 * Maps input directions to movement directions for side-view terrain and chooses among them for
 * the player. MoveTableSideview builds six fixed tables once, in its static constructor. On each
 * unpaused frame in which the player is neither moving nor acting, PlayerController asks the map
 * about the current tile, picks the slope, upper, bar or floor/jump/fall table, and stores the
 * looked-up direction in movingDir. A countdown, reset on floor tiles, limits how many upward jump
 * steps happen before falling.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each table holds all nine directions from Down to Neutral, so any Dir8 input has an entry. The
/// fields are public and mutable.
/// </summary>
public static class MoveTableSideview {
    public static Dictionary<Dir8, Dir8> Upper;
    public static Dictionary<Dir8, Dir8> Bar;
    public static Dictionary<Dir8, Dir8> Slope;
    public static Dictionary<Dir8, Dir8> Floor;
    public static Dictionary<Dir8, Dir8> Jump;
    public static Dictionary<Dir8, Dir8> Fall;

    static MoveTableSideview()
    {
        // Every input goes upward: sideways and diagonal inputs become UpLeft or UpRight, and Down
        // and Neutral become Up, so the player never rests here.
        Upper = new Dictionary<Dir8, Dir8>(new Dir8Comparer());
        Upper.Add(Dir8.Down, Dir8.Up);
        Upper.Add(Dir8.Up, Dir8.Up);
        Upper.Add(Dir8.UpLeft, Dir8.UpLeft);
        Upper.Add(Dir8.UpRight, Dir8.UpRight);
        Upper.Add(Dir8.Left, Dir8.UpLeft);
        Upper.Add(Dir8.Right, Dir8.UpRight);
        Upper.Add(Dir8.DownLeft, Dir8.UpLeft);
        Upper.Add(Dir8.DownRight, Dir8.UpRight);
        Upper.Add(Dir8.Neutral, Dir8.Up);

        // Upward inputs stop the player, while sideways and downward inputs pass through
        // unchanged.
        Bar = new Dictionary<Dir8, Dir8>(new Dir8Comparer());
        Bar.Add(Dir8.Down, Dir8.Down);
        Bar.Add(Dir8.Up, Dir8.Neutral);
        Bar.Add(Dir8.UpLeft, Dir8.Neutral);
        Bar.Add(Dir8.UpRight, Dir8.Neutral);
        Bar.Add(Dir8.Left, Dir8.Left);
        Bar.Add(Dir8.Right, Dir8.Right);
        Bar.Add(Dir8.DownLeft, Dir8.DownLeft);
        Bar.Add(Dir8.DownRight, Dir8.DownRight);
        Bar.Add(Dir8.Neutral, Dir8.Neutral);

        // Left and Right climb as UpLeft and UpRight, Up stays Up, and every other input stops.
        Slope = new Dictionary<Dir8, Dir8>(new Dir8Comparer());
        Slope.Add(Dir8.Down, Dir8.Neutral);
        Slope.Add(Dir8.Up, Dir8.Up);
        Slope.Add(Dir8.UpLeft, Dir8.Neutral);
        Slope.Add(Dir8.UpRight, Dir8.Neutral);
        Slope.Add(Dir8.Left, Dir8.UpLeft);
        Slope.Add(Dir8.Right, Dir8.UpRight);
        Slope.Add(Dir8.DownLeft, Dir8.Neutral);
        Slope.Add(Dir8.DownRight, Dir8.Neutral);
        Slope.Add(Dir8.Neutral, Dir8.Neutral);

        // The identity table: the input direction is used as is.
        Floor = new Dictionary<Dir8, Dir8>(new Dir8Comparer());
        Floor.Add(Dir8.Down, Dir8.Down);
        Floor.Add(Dir8.Up, Dir8.Up);
        Floor.Add(Dir8.UpLeft, Dir8.UpLeft);
        Floor.Add(Dir8.UpRight, Dir8.UpRight);
        Floor.Add(Dir8.Left, Dir8.Left);
        Floor.Add(Dir8.Right, Dir8.Right);
        Floor.Add(Dir8.DownLeft, Dir8.DownLeft);
        Floor.Add(Dir8.DownRight, Dir8.DownRight);
        Floor.Add(Dir8.Neutral, Dir8.Neutral);
        
        // Upward inputs are kept, plain Left and Right drift down diagonally, and Neutral sinks
        // straight down.
        Jump = new Dictionary<Dir8, Dir8>(new Dir8Comparer());
        Jump.Add(Dir8.Down, Dir8.Down);
        Jump.Add(Dir8.Up, Dir8.Up);
        Jump.Add(Dir8.UpLeft, Dir8.UpLeft);
        Jump.Add(Dir8.UpRight, Dir8.UpRight);
        Jump.Add(Dir8.Left, Dir8.DownLeft);
        Jump.Add(Dir8.Right, Dir8.DownRight);
        Jump.Add(Dir8.DownLeft, Dir8.DownLeft);
        Jump.Add(Dir8.DownRight, Dir8.DownRight);
        Jump.Add(Dir8.Neutral, Dir8.Down);

        // Every result points downward: sideways and upward-diagonal inputs become DownLeft or
        // DownRight, and Up and Neutral become Down.
        Fall = new Dictionary<Dir8, Dir8>(new Dir8Comparer());
        Fall.Add(Dir8.Down, Dir8.Down);
        Fall.Add(Dir8.Up, Dir8.Down);
        Fall.Add(Dir8.UpLeft, Dir8.DownLeft);
        Fall.Add(Dir8.UpRight, Dir8.DownRight);
        Fall.Add(Dir8.Left, Dir8.DownLeft);
        Fall.Add(Dir8.Right, Dir8.DownRight);
        Fall.Add(Dir8.DownLeft, Dir8.DownLeft);
        Fall.Add(Dir8.DownRight, Dir8.DownRight);
        Fall.Add(Dir8.Neutral, Dir8.Down);
    }
}

public class PlayerController : Controller {
    /// <summary>
    /// 0 uses the floor/jump/fall choice, 3 bar, 4 upper, 5 slope. The map checks run in that order
    /// and the later match wins, so slope beats upper and upper beats bar.
    /// </summary>
    private int movingMode;

    /// <summary>
    /// Starting at 8 keeps the first decision on the Floor table. With jumpHeight 4, a floor step
    /// sets it to 4 (Floor) and then 3. Later off-floor steps see 3, 2 and 1 (Jump), then 0 and
    /// below (Fall).
    /// </summary>
    private int jumpingMode = 8;

    public int jumpHeight = 4;

    private void Update()
    {
        UnityEngine.Vector3 pos = base.transform.position;
        if (GameState.IsWait()) {
            return;
        }
        if (!this.isMoving && !this.isAction) {
            this.movingMode = 0;
            // Only floor tiles refill the counter, so time spent on bar, upper or slope tiles
            // still uses it up.
            if (this.map.IsFloor(pos)) {
                this.jumpingMode = this.jumpHeight;
            }
            if (this.map.IsBar(pos)) {
                this.movingMode = 3;
            }
            if (this.map.IsUpper(pos)) {
                this.movingMode = 4;
            }
            if (this.map.IsSlope(pos)) {
                this.movingMode = 5;
            }
            Dir8 key = InputManager.dir8;
            switch (this.movingMode) {
            case 5:
                this.movingDir = MoveTableSideview.Slope[key];
                break;
            case 4:
                this.movingDir = MoveTableSideview.Upper[key];
                break;
            case 3:
                this.movingDir = MoveTableSideview.Bar[key];
                break;
            default:
                // This is reached only right after a floor refill, or with the initial value,
                // because the counter drops every decision.
                if (this.jumpingMode >= this.jumpHeight) {
                    this.movingDir = MoveTableSideview.Floor[key];
                }
                else if (this.jumpingMode <= 0) {
                    this.movingDir = MoveTableSideview.Fall[key];
                }
                else {
                    this.movingDir = MoveTableSideview.Jump[key];
                }
                break;
            }
            // Decrements on every decision, in all modes, which makes the counter a step count
            // rather than a timer.
            this.jumpingMode--;
        }
        // Checked whenever not paused, even while the player is moving.
        if (InputManager.menu) {
            ScenarioCreator.instance.Setup("mainmenu");
        }
    }
}
