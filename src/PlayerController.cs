using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tables that turn the input direction into the step actually taken in side view, one per terrain.
/// Every table keys all nine Dir8 values, so lookups with any Dir8 never miss.
/// </summary>
public static class MoveTableSideview {
    public static System.Collections.Generic.Dictionary<Dir8, Dir8> Upper;
    public static System.Collections.Generic.Dictionary<Dir8, Dir8> Bar;
    public static System.Collections.Generic.Dictionary<Dir8, Dir8> Slope;
    public static System.Collections.Generic.Dictionary<Dir8, Dir8> Floor;
    public static System.Collections.Generic.Dictionary<Dir8, Dir8> Jump;
    public static System.Collections.Generic.Dictionary<Dir8, Dir8> Fall;

    static MoveTableSideview()
    {
        // Upper always moves upward: horizontal input becomes an upward diagonal, and Down and
        // Neutral still go Up.
        System.Collections.Generic.Dictionary<Dir8, Dir8> dictionary = new System.Collections.Generic.Dictionary<Dir8, Dir8>(new Dir8Comparer());
        dictionary.Add(Dir8.Down, Dir8.Up);
        dictionary.Add(Dir8.Up, Dir8.Up);
        dictionary.Add(Dir8.UpLeft, Dir8.UpLeft);
        dictionary.Add(Dir8.UpRight, Dir8.UpRight);
        dictionary.Add(Dir8.Left, Dir8.UpLeft);
        dictionary.Add(Dir8.Right, Dir8.UpRight);
        dictionary.Add(Dir8.DownLeft, Dir8.UpLeft);
        dictionary.Add(Dir8.DownRight, Dir8.UpRight);
        dictionary.Add(Dir8.Neutral, Dir8.Up);
        MoveTableSideview.Upper = dictionary;

        // Bar allows sideways and downward moves, but any upward input stops.
        Dictionary<Dir8, Dir8> dictionary2 = new Dictionary<Dir8, Dir8>(new Dir8Comparer());
        dictionary2.Add(Dir8.Down, Dir8.Down);
        dictionary2.Add(Dir8.Up, Dir8.Neutral);
        dictionary2.Add(Dir8.UpLeft, Dir8.Neutral);
        dictionary2.Add(Dir8.UpRight, Dir8.Neutral);
        dictionary2.Add(Dir8.Left, Dir8.Left);
        dictionary2.Add(Dir8.Right, Dir8.Right);
        dictionary2.Add(Dir8.DownLeft, Dir8.DownLeft);
        dictionary2.Add(Dir8.DownRight, Dir8.DownRight);
        dictionary2.Add(Dir8.Neutral, Dir8.Neutral);
        MoveTableSideview.Bar = dictionary2;

        // Slope lets Up through, turns horizontal input into an upward diagonal, and stops every
        // downward input.
        Dictionary<Dir8, Dir8> dictionary3 = new System.Collections.Generic.Dictionary<Dir8, Dir8>(new Dir8Comparer());
        dictionary3.Add(Dir8.Down, Dir8.Neutral);
        dictionary3.Add(Dir8.Up, Dir8.Up);
        dictionary3.Add(Dir8.UpLeft, Dir8.Neutral);
        dictionary3.Add(Dir8.UpRight, Dir8.Neutral);
        dictionary3.Add(Dir8.Left, Dir8.UpLeft);
        dictionary3.Add(Dir8.Right, Dir8.UpRight);
        dictionary3.Add(Dir8.DownLeft, Dir8.Neutral);
        dictionary3.Add(Dir8.DownRight, Dir8.Neutral);
        dictionary3.Add(Dir8.Neutral, Dir8.Neutral);
        MoveTableSideview.Slope = dictionary3;

        // Floor passes input through unchanged.
        Dictionary<Dir8, Dir8> dictionary4 = new Dictionary<Dir8, Dir8>(new Dir8Comparer());
        dictionary4.Add(Dir8.Down, Dir8.Down);
        dictionary4.Add(Dir8.Up, Dir8.Up);
        dictionary4.Add(Dir8.UpLeft, Dir8.UpLeft);
        dictionary4.Add(Dir8.UpRight, Dir8.UpRight);
        dictionary4.Add(Dir8.Left, Dir8.Left);
        dictionary4.Add(Dir8.Right, Dir8.Right);
        dictionary4.Add(Dir8.DownLeft, Dir8.DownLeft);
        dictionary4.Add(Dir8.DownRight, Dir8.DownRight);
        dictionary4.Add(Dir8.Neutral, Dir8.Neutral);
        MoveTableSideview.Floor = dictionary4;
        
        // Jump keeps upward inputs, while horizontal and neutral inputs move downward.
        Dictionary<Dir8, Dir8> dictionary5 = new Dictionary<Dir8, Dir8>(new Dir8Comparer());
        dictionary5.Add(Dir8.Down, Dir8.Down);
        dictionary5.Add(Dir8.Up, Dir8.Up);
        dictionary5.Add(Dir8.UpLeft, Dir8.UpLeft);
        dictionary5.Add(Dir8.UpRight, Dir8.UpRight);
        dictionary5.Add(Dir8.Left, Dir8.DownLeft);
        dictionary5.Add(Dir8.Right, Dir8.DownRight);
        dictionary5.Add(Dir8.DownLeft, Dir8.DownLeft);
        dictionary5.Add(Dir8.DownRight, Dir8.DownRight);
        dictionary5.Add(Dir8.Neutral, Dir8.Down);
        MoveTableSideview.Jump = dictionary5;

        // Fall gives every input a downward component, so even Up falls straight down.
        Dictionary<Dir8, Dir8> dictionary6 = new Dictionary<Dir8, Dir8>(new Dir8Comparer());
        dictionary6.Add(Dir8.Down, Dir8.Down);
        dictionary6.Add(Dir8.Up, Dir8.Down);
        dictionary6.Add(Dir8.UpLeft, Dir8.DownLeft);
        dictionary6.Add(Dir8.UpRight, Dir8.DownRight);
        dictionary6.Add(Dir8.Left, Dir8.DownLeft);
        dictionary6.Add(Dir8.Right, Dir8.DownRight);
        dictionary6.Add(Dir8.DownLeft, Dir8.DownLeft);
        dictionary6.Add(Dir8.DownRight, Dir8.DownRight);
        dictionary6.Add(Dir8.Neutral, Dir8.Down);
        MoveTableSideview.Fall = dictionary6;
    }
}

/// <summary>
/// Side-view player that picks a movement table each idle frame from the terrain it stands in and a
/// jump counter.
/// </summary>
public class PlayerController : Controller {
    private int movingMode;

    private int jumpingMode = 8;

    public int jumpHeight = 4;

    private void Update()
    {
        UnityEngine.Vector3 vector = base.transform.position;
        if (GameState.IsWait()) {
            return;
        }
        if (!this.isMoving && !this.isAction) {
            this.movingMode = 0;
            // The counter refills on floor and drops once per step. With jumpHeight 4: floor uses
            // Floor, the next three airborne steps (3, 2, 1) use Jump, then 0 and below use Fall.
            if (this.map.IsFloor(vector)) {
                this.jumpingMode = this.jumpHeight;
            }
            // Later checks override earlier ones, so slope beats upper and upper beats bar.
            if (this.map.IsBar(vector)) {
                this.movingMode = 3;
            }
            if (this.map.IsUpper(vector)) {
                this.movingMode = 4;
            }
            if (this.map.IsSlope(vector)) {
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
            this.jumpingMode--;
        }
        if (InputManager.menu) {
            ScenarioCreator.instance.Setup("mainmenu");
        }
    }
}
