/// <summary>
/// Patrols left and right whenever it is idle and unpaused, reversing when the next tile in its
/// direction is not passable. The patrol direction passes through the Floor table when standing on
/// floor and through the Fall table otherwise, so Left off a floor becomes DownLeft and the enemy
/// drops until it lands.
/// </summary>
public class EnemyControllerSideA : Controller {
    private Dir8 move = Dir8.Left;

    private Dir8[] dir2Random = new Dir8[] { Dir8.Right, Dir8.Left };

    private Dir8 Dir2Random()
    {
        return this.dir2Random[UnityEngine.Random.Range(0, 2)];
    }

    private Dir8 Reverse(Dir8 dir)
    {
        if (dir == Dir8.Left) {
            return Dir8.Right;
        }
        return Dir8.Left;
    }

    private void Update()
    {
        if (GameState.IsWait()) {
            return;
        }
        if (this.isMoving) {
            return;
        }
        UnityEngine.Vector3 pos = base.transform.position;
        // Tests the tile in the patrol direction, so a reversal takes effect on the following step.
        if (!this.map.IsThrough(pos + Map.Tile.DirVector(this.move))) {
            this.move = this.Reverse(this.move);
        }
        if (this.map.IsFloor(pos)) {
            this.movingDir = MoveTableSideview.Floor[this.move];
        }
        else {
            this.movingDir = MoveTableSideview.Fall[this.move];
        }
    }
}
